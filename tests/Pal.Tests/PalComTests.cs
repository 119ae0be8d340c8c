using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Pal.Tests
{
	[Collection("Device")]
	public class PalComTests : IDisposable
	{
		readonly string dir = Desktop.NewFolder();
		Process palCom;

		public PalComTests()
		{
			Desktop.CopyProgram(dir, "004_PalCom");
			foreach (string sub in new[] { "Configurations", "Cabs", "Utilities" })
			{
				Directory.CreateDirectory(Path.Combine(dir, sub));
				foreach (string file in Directory.GetFiles(Path.Combine(Desktop.Top, "004_PalCom/bin/Release", sub)))
					File.Copy(file, Path.Combine(dir, sub, Path.GetFileName(file)));
			}
			string xml = Path.Combine(dir, "Configurations", "PalCom.xml");
			File.WriteAllText(xml, File.ReadAllText(xml).Replace("/tmp/PalCom/", dir + "/"));
		}

		public void Dispose()
		{
			if (palCom != null)
				Desktop.Stop(palCom);
		}

		[Fact]
		public void StartSeedsLocalStorageAndNeedsActiveSync()
		{
			using (Process p = Desktop.Start(Path.Combine(dir, "PalCom.exe"), ""))
			{
				Assert.False(p.WaitForExit(3000));   // the ActiveSync message
				Desktop.Type("", "Return");
				Assert.True(p.WaitForExit(5000));
			}
			Assert.True(File.Exists(Path.Combine(dir, "LocalStorage", "Configurations", "PalCom.xml")));
			Assert.True(File.Exists(Path.Combine(dir, "LocalStorage", "Cabs", "Pal.cab")));
			Assert.True(File.Exists(Path.Combine(dir, "LocalStorage", "Utilities", "PalComUpdate.exe")));
		}

		[Fact]
		public void SettingsAndTransferModesOpenTheirWindows()
		{
			Desktop.Run("touch", "\"" + Path.Combine(dir, "c:\\Windows\\System32\\rapi.dll") + "\"");
			palCom = Desktop.Start(Path.Combine(dir, "PalCom.exe"), "settings");
			Assert.True(Desktop.WaitForWindows("Data Transfer Settings", 1));
			Desktop.Stop(palCom);

			palCom = Desktop.Start(Path.Combine(dir, "PalCom.exe"), "transfer");  // QuickStartEnabled
			Assert.True(DeviceStandIn.WaitFor(() => Desktop.Run("xdotool", "search --onlyvisible --name \"^Transfer$\"").Length > 0));
		}
	}
}
