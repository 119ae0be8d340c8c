using System;
using System.IO;
using System.Windows.Forms;
using DLHelperClasses;
using Xunit;

namespace Pal.Tests
{
	public class HelperClassesTests
	{
		[Fact]
		public void PlatformFindsTheDeviceAndIsNoWindowsCE()
		{
			Assert.True(Platform.IsVelrara());
			Assert.False(Platform.IsWindowsCE);
			Assert.False(Platform.IsWindowsMobile);
			Assert.True(Platform.IsDesktopWindows);
			Assert.False(Platform.IsEmulator);
			Assert.Equal("PocketPC", Platform.GetPlatformType());
			using (Form form = new Form())
			{
				Platform.AdaptFormToPlatform(form);
				Assert.Equal(FormWindowState.Maximized, form.WindowState);
				Assert.Null(form.Menu);
			}
		}

		[Fact]
		public void SingletonCheckerSeesASecondInstance()
		{
			string name = "PalTests" + Guid.NewGuid().ToString("N");
			Assert.False(SingletonChecker.IsInstanceRunning(name));
			// A second call with the same name sees the hold taken by the first call.
			Assert.True(SingletonChecker.IsInstanceRunning(name));
			Assert.True(SingletonChecker.Release());
			// Once released nothing is held, so a second Release returns false.
			Assert.False(SingletonChecker.Release());
		}

		[Fact]
		public void LoadIdSavesTheSerialNumberWithExtraLines()
		{
			Assert.Equal(DeviceStandIn.Serial, new LoadID().serialNumber);
			Assert.Equal(DeviceStandIn.Serial, Velrara.API.Device.GetSerialNumber());
			string path = Path.GetTempFileName();
			LoadID.SaveIDOnFile(path, new[] { "BinVersion = 1.0", "Line2" });
			Assert.Equal(new[] { DeviceStandIn.Serial, "BinVersion = 1.0", "Line2" }, File.ReadAllLines(path));
			// Without extra lines the file is rewritten to hold the serial number alone.
			LoadID.SaveIDOnFile(path);
			Assert.Equal(new[] { DeviceStandIn.Serial }, File.ReadAllLines(path));
			// Null extra lines give NullReferenceException, not ArgumentNullException.
			Assert.Throws<NullReferenceException>(() => LoadID.SaveIDOnFile(path, null));
		}
	}
}
