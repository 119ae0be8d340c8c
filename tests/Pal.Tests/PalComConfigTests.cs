using System;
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
			string dir = Desktop.NewFolder();
			string xml = Path.Combine(dir, "Configurations", "PalCom.xml");
			Directory.CreateDirectory(Path.GetDirectoryName(xml));
			File.WriteAllText(xml, File.ReadAllText(Path.Combine(Desktop.Top, "004_PalCom/install/Configurations/PalCom.xml"))
				.Replace("/tmp/PalCom/LocalStorage", dir).Replace("/tmp/PalCom/", dir + "/"));
			global::PalCom.PalCom.ComSettings = new CESettings(xml);
			global::PalCom.PalCom.PalSettings = new CESettings(Path.Combine(Desktop.Top, "003_Pal/data/Pal.xml"));

			using (global::PalCom.Config config = new global::PalCom.Config())
			{
				config.Show();   // Load
				Func<string, Control> control = name => config.Controls.Find(name, true)[0];
				Assert.Equal("/tmp/Pal/Outgoing", control("DeviceDirIn").Text);
				Assert.Equal(dir + "/In", control("LocDirIn").Text);
				Assert.True(((CheckBox)control("GetAll")).Checked);

				((CheckBox)control("GetAll")).Checked = false;
				Assert.Contains("<value>False</value>", Setting(xml, "HostDirGetAll"));

				string other = Path.Combine(dir, "Other");
				Directory.CreateDirectory(other);
				control("LocDirIn").Text = other;
				typeof(global::PalCom.Config).GetMethod("LocDirIn_TextChanged", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(config, new object[] { null, EventArgs.Empty });   // leaving the box
				Assert.Contains(other, Setting(xml, "HostDirIn"));
			}
		}

		static string Setting(string xml, string name)
		{
			string text = File.ReadAllText(xml);
			int at = text.IndexOf("<name>" + name + "</name>");
			return text.Substring(at, text.IndexOf("</CESetting>", at) - at);
		}
	}
}
