using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DLHelperClasses;
using Xunit;

namespace Pal.Tests
{
	/// <summary>
	/// The Config screen has no menu item that opens it; it works once created, so the test creates
	/// it in this process with the settings that PalCom's windows load.
	/// </summary>
	[Collection("Device")]
	public class PalComConfigTests
	{
		[Fact]
		public void ConfigLoadsTheOptionsAndDeviceFoldersAndSavesEachChange()
		{
			// Windows Forms runs in a test run of its own: a display connection in this process keeps
			// the keyboard focus from the programs that later tests type into.
			if (Environment.GetEnvironmentVariable("PAL_TESTS_CONFIG") == null)
			{
				ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Environment.GetCommandLineArgs()[0] + "\" \"" +
					typeof(PalComConfigTests).Assembly.Location + "\" -noshadow -method " + typeof(PalComConfigTests).FullName +
					".ConfigLoadsTheOptionsAndDeviceFoldersAndSavesEachChange");
				info.UseShellExecute = false;
				info.EnvironmentVariables["PAL_TESTS_CONFIG"] = "1";
				using (Process run = Process.Start(info))
				{
					run.WaitForExit();
					Assert.Equal(0, run.ExitCode);
				}
				return;
			}
			string dir = Desktop.NewFolder();
			string xml = Path.Combine(dir, "Configurations", "PalCom.xml");
			Directory.CreateDirectory(Path.GetDirectoryName(xml));
			File.WriteAllText(xml, File.ReadAllText(Path.Combine(Desktop.Top, "PalCom/install/Configurations/PalCom.xml"))
				.Replace("/tmp/PalCom/LocalStorage", dir).Replace("/tmp/PalCom/", dir + "/"));
			global::PalCom.PalCom.ComSettings = new CESettings(xml);
			global::PalCom.PalCom.PalSettings = new CESettings(Path.Combine(Desktop.Top, "Pal/data/Pal.xml"));

			using (global::PalCom.Config config = new global::PalCom.Config())
			{
				Invoke(config, "Config_Load");
				Func<string, Control> control = name => config.Controls.Find(name, true)[0];
				Assert.Equal("/tmp/Pal/Outgoing", control("DeviceDirIn").Text);
				Assert.Equal(dir + "/In", control("LocDirIn").Text);
				Assert.True(((CheckBox)control("GetAll")).Checked);

				((CheckBox)control("GetAll")).Checked = false;
				Assert.Equal("False", new CESettings(xml).getsetting("HostDirGetAll"));

				string other = Path.Combine(dir, "Other");
				Directory.CreateDirectory(other);
				control("LocDirIn").Text = other;
				Invoke(config, "LocDirIn_TextChanged");   // leaving the box
				Assert.Equal(other, new CESettings(xml).getsetting("HostDirIn"));
			}
		}

		static void Invoke(global::PalCom.Config config, string handler)
		{
			typeof(global::PalCom.Config).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(config, new object[] { null, EventArgs.Empty });
		}

	}
}
