using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using DLHelperClasses;
using Xunit;

namespace Pal.Tests
{
	/// <summary>
	/// Tests in one collection run one after another; these share the display, RAPI_DEVICE_ROOT and
	/// /Windows/system32.
	/// </summary>
	[Collection("Device")]
	public class PalComTests : IDisposable
	{
		/// <summary>
		/// xUnit makes a new instance for each test, so each test gets its own folder and device.
		/// </summary>
		readonly string dir = Desktop.NewFolder();
		readonly string device;
		Process palCom;

		public PalComTests()
		{
			Desktop.CopyProgram(dir, "PalCom");
			// PalCom seeds LocalStorage from these subfolders, so they must be in place before the
			// first start.
			foreach (string sub in new[] { "Configurations", "Cabs", "Utilities", "Images", "Documentation" })
			{
				Directory.CreateDirectory(Path.Combine(dir, sub));
				foreach (string file in Directory.GetFiles(Path.Combine(Desktop.Top, "PalCom/bin/Release", sub)))
					File.Copy(file, Path.Combine(dir, sub, Path.GetFileName(file)));
			}
			string xml = Path.Combine(dir, "Configurations", "PalCom.xml");
			// Points the config's /tmp/PalCom/ paths into this test's folder, so /tmp/PalCom/In
			// becomes dir/In.
			File.WriteAllText(xml, File.ReadAllText(xml).Replace("/tmp/PalCom/", dir + "/"));
			device = Path.Combine(dir, "device");
			// RAPI reads this variable on every call, and PalCom, started later, inherits it.
			Environment.SetEnvironmentVariable("RAPI_DEVICE_ROOT", device);
			// The Windows programs that the views start, placed as start.sh places them.
			string programs = Path.Combine(Desktop.Top, "stubs", "windows-programs");
			// The constructor runs for every test in one process, so the folder is put in front of
			// PATH only once.
			if (!Environment.GetEnvironmentVariable("PATH").StartsWith(programs))
				Environment.SetEnvironmentVariable("PATH", programs + ":" + Environment.GetEnvironmentVariable("PATH"));
			// This is an absolute path at the file system root; ExeFileName points at this copy.
			Directory.CreateDirectory("/Windows/system32");
			File.Copy(Path.Combine(programs, "notepad.exe"), "/Windows/system32/notepad.exe", true);
			Environment.SetEnvironmentVariable("WINDOWS_PROGRAMS_LOG", Path.Combine(dir, "programs.log"));
			Directory.CreateDirectory(Path.Combine(dir, "In"));
			Directory.CreateDirectory(Path.Combine(dir, "Out"));
		}

		/// <summary>Changes a setting in the install copy of PalCom.xml, before the first start seeds LocalStorage.</summary>
		void Set(string name, string value)
		{
			string xml = Path.Combine(dir, "Configurations", "PalCom.xml");
			CESettings settings = new CESettings(xml);
			settings.setsetting(name, value);
			settings.writeSettings(xml);
		}

		/// <summary>A setting as PalCom saved it in LocalStorage.</summary>
		string Saved(string name)
		{
			return new CESettings(Cached("PalCom.xml")).getsetting(name);
		}

		/// <summary>Starts PalCom with the ActiveSync marker in place.</summary>
		Process StartPalCom(string arguments)
		{
			// On Linux the backslashes stay in the name, so this is one file in dir; CopyProgram
			// skips such names. Without it PalCom shows the ActiveSync message.
			Desktop.Run("touch", "\"" + Path.Combine(dir, "c:\\Windows\\System32\\rapi.dll") + "\"");
			palCom = Desktop.Start(Path.Combine(dir, "PalCom.exe"), arguments);
			return palCom;
		}

		/// <summary>Docks a stand-in handheld: the folder appears at once, as ActiveSync sees it.</summary>
		void Dock(bool platformFile, bool palFolder, params string[] files)
		{
			// The tree is built under another name and then moved, so the 250 ms poll never sees a
			// half-built device.
			string staged = device + ".new";
			string pal = Path.Combine(staged, "Program Files", "Velrara", "Pal");
			Directory.CreateDirectory(Path.Combine(staged, "Windows"));
			Directory.CreateDirectory(Path.Combine(staged, "temp"));
			if (platformFile)
				File.WriteAllText(Path.Combine(staged, "Windows", "dl_platform_name.txt"), "Velrara Falcon\r\n");
			if (palFolder)
			{
				Directory.CreateDirectory(pal);
				Directory.CreateDirectory(Path.Combine(staged, "tmp", "Pal", "Outgoing"));  // Pal.xml's folders
				Directory.CreateDirectory(Path.Combine(staged, "tmp", "Pal", "Incoming"));
				foreach (string file in new[] { "Pal.xml", "ApplicationList.xml" })
					File.Copy(Path.Combine(Desktop.Top, "Pal", "data", file), Path.Combine(pal, file));
				// The first line is the serial number (SN4711) and the second gives the "Pal
				// Client Version 2.5" log entry.
				File.WriteAllText(Path.Combine(pal, "DeviceId.txt"), "SN4711\r\nBinVersion = 2.5\r\n");
			}
			// Files come in pairs of a path under the device root and its text; their folders must
			// already exist, so tmp/Pal paths need palFolder.
			for (int i = 0; i < files.Length; i += 2)   // device path, text
				File.WriteAllText(Path.Combine(staged, files[i]), files[i + 1]);
			Directory.Move(staged, device);
		}

		string Log
		{
			get
			{
				string log = Path.Combine(dir, "Log", "Pal.log");
				return File.Exists(log) ? File.ReadAllText(log) : "";
			}
		}

		string Text(string path)
		{
			return File.Exists(path) ? File.ReadAllText(path) : null;
		}

		string Programs
		{
			get { return Text(Path.Combine(dir, "programs.log")) ?? ""; }
		}

		/// <summary>Opens QuickMode's File menu and moves through the items at these points of its window, clicking the last.</summary>
		void Menu(params int[] points)
		{
			// QuickMode's window title is a single space.
			int[] at = Desktop.Position(" ");
			Desktop.Click(at[0] + 30, at[1] + 13);
			for (int i = 0; i < points.Length; i += 2)
			{
				Desktop.Run("xdotool", "mousemove " + (at[0] + points[i]) + " " + (at[1] + points[i + 1]));
				// The pause lets each submenu open before the pointer moves on.
				Thread.Sleep(800);
			}
			Desktop.Click(at[0] + points[points.Length - 2], at[1] + points[points.Length - 1]);
		}

		string Cached(string file)
		{
			return Path.Combine(dir, "LocalStorage", "Configurations", file);
		}

		/// <summary>Reading a docked unit takes the code's own pauses (more than ten seconds).</summary>
		static bool WaitLong(Func<bool> condition)
		{
			return DeviceStandIn.WaitFor(condition, 60);
		}

		public void Dispose()
		{
			if (palCom != null)
				Desktop.Stop(palCom);
		}

		[Fact]
		public void StartSeedsLocalStorageAndNeedsActiveSync()
		{
			// Started without the ActiveSync marker, so PalCom stops at its message.
			using (Process p = Desktop.Start(Path.Combine(dir, "PalCom.exe"), ""))
			{
				Assert.False(p.WaitForExit(3000));   // the ActiveSync message
				Desktop.Press("OK");
				Assert.True(p.WaitForExit(5000));
			}
			Assert.True(File.Exists(Path.Combine(dir, "LocalStorage", "Configurations", "PalCom.xml")));
			Assert.True(File.Exists(Path.Combine(dir, "LocalStorage", "Cabs", "Pal.cab")));
			Assert.True(File.Exists(Path.Combine(dir, "LocalStorage", "Utilities", "PalComUpdate.exe")));
		}

		[Fact]
		public void SettingsAndTransferModesOpenTheirWindows()
		{
			StartPalCom("settings");
			Assert.True(Desktop.WaitForWindows("Data Transfer Settings", 1));
			Desktop.Stop(palCom);

			StartPalCom("transfer");  // QuickStartEnabled
			Assert.True(WaitLong(() => Desktop.Windows("Transfer") == 1));   // Load pauses 5 s with no unit docked
		}
	
		[Fact]
		public void AdvancedWindowReadsAUnitDockedAtStartAndForgetsItOnUndock()
		{
			Set("QuickStartEnabled", "False");
			Dock(true, true);
			StartPalCom("");
			// "Velrara Falcon" comes from dl_platform_name.txt and SN4711 from DeviceId.txt.
			Assert.True(WaitLong(() => Log.Contains("Velrara Falcon SN4711 connected")));
			Assert.True(Desktop.WaitForWindows("Pal Communicator", 1));
			Assert.Contains("Pal Client Version 2.5", Log);
			Assert.Contains("OS <WinMobile", Log);
			foreach (string file in new[] { "Pal.xml", "ApplicationList.xml", "DeviceID.txt", "device.txt" })
				Assert.True(File.Exists(Cached(file)), file);

			// Deleting the folder is the undock; the poll notices it within about 250 ms.
			Directory.Delete(device, true);
			Assert.True(WaitLong(() => !File.Exists(Cached("DeviceID.txt")) && !File.Exists(Cached("device.txt"))));
		}

		[Fact]
		public void QuickModeReadsAUnitDockedLaterAndOpensAboutAndTheAdvancedWindow()
		{
			StartPalCom("");
			Assert.True(WaitLong(() => Desktop.Windows("Transfer") == 1));   // Load pauses 5 s with no unit docked
			// The pause makes sure the unit is docked after startup has finished.
			Thread.Sleep(2000);
			Dock(true, true, "Program Files/Velrara/Pal/PalCollect.xml", "<config />");
			Assert.True(WaitLong(() => Log.Contains("Velrara Falcon SN4711 connected")));
			Assert.Equal("<config />", Text(Cached("Device/PalCollect.xml")));
			Thread.Sleep(3000);   // the automatic transfer after the connect entry keeps the menus disabled

			int[] at = Desktop.Position(" ");
			Desktop.Click(at[0] + 160, at[1] + 13);   // Help
			Desktop.Click(at[0] + 195, at[1] + 58);   // About
			Assert.True(Desktop.WaitForWindows("About Pal Communicator", 1));
			Desktop.Press("OK");
			Assert.True(Desktop.WaitForWindows("About Pal Communicator", 0));

			Desktop.Click(at[0] + 30, at[1] + 13);    // File
			Desktop.Click(at[0] + 110, at[1] + 102);  // Advanced Options
			Assert.True(WaitLong(() => Desktop.Windows("Pal Communicator") == 1));
		}

		[Fact]
		public void UnitWithoutPalIsOfferedTheInstallAndOtherDevicesAreNotRead()
		{
			StartPalCom("");
			Assert.True(WaitLong(() => Desktop.Windows("Transfer") == 1));   // Load pauses 5 s with no unit docked
			Thread.Sleep(2000);
			Dock(true, false);
			Assert.True(WaitLong(() => Desktop.Windows("Application not found") == 1));
			Desktop.Press("No");
			Assert.True(Desktop.WaitForWindows("Application not found", 0));
			Directory.Delete(device, true);
			// The wait is longer than the poll, so the undock is seen; otherwise the next Dock
			// would raise no new Active.
			Thread.Sleep(3000);

			// Without the platform file the unit is not taken for a Velrara device.
			Dock(false, true);
			Assert.True(WaitLong(() => Desktop.Windows("OK") == 1));   // "Not a Velrara Device"
			Assert.DoesNotContain("connected", Log);
			Assert.False(File.Exists(Cached("DeviceID.txt")));
		}
	
		[Fact]
		public void QuickModeDockDownloadsReplacesUploadsAndOpensExcel()
		{
			// Set edits the install copy, which the first start then seeds into LocalStorage.
			foreach (string name in new[] { "SendFilesEnabled", "HostDirSendAll", "DeviceBkFile", "DisplayExcel" })
				Set(name, "True");
			File.WriteAllText(Path.Combine(dir, "In", "Inventory.txt"), "old\r\n");
			File.WriteAllText(Path.Combine(dir, "Out", "Prices.txt"), "pc\r\n");
			StartPalCom("");
			Assert.True(WaitLong(() => Desktop.Windows("Transfer") == 1));   // Load pauses 5 s with no unit docked
			Thread.Sleep(2000);
			Dock(true, true, "tmp/Pal/Outgoing/Inventory.txt", "new\r\n", "tmp/Pal/Outgoing/Count.txt", "c\r\n",
				"tmp/Pal/Incoming/Prices.txt", "device\r\n");
			// Excel starts after the transfer, so once it appears every file below is in place.
			Assert.True(WaitLong(() => Programs.Contains("excel.exe")));

			Assert.Equal("new\r\n", Text(Path.Combine(dir, "In", "Inventory.txt")));   // HostReplace
			Assert.Equal("c\r\n", Text(Path.Combine(dir, "In", "Count.txt")));
			Assert.Equal("new\r\n", Text(Path.Combine(device, "tmp/Pal/Outgoing/Backup/Inventory.txt")));   // DeviceBkFile
			Assert.Equal("pc\r\n", Text(Path.Combine(device, "tmp/Pal/Incoming/Prices.txt")));   // DeviceRmDup
			Assert.Contains("Inventory.txt", Programs);
			Assert.Contains("Count.txt", Programs);
			// The log joins the device folder and the file name with a backslash.
			Assert.Contains("Automatically copied from /tmp/Pal/Outgoing\\Count.txt", Log);
		}

		[Fact]
		public void AdvancedWindowDockAppendsPerSerialBacksUpAndReportsDuplicates()
		{
			Set("QuickStartEnabled", "False");
			foreach (string name in new[] { "SendFilesEnabled", "HostDirSendAll", "HostUseDir", "HostBackupDup", "HostAppend", "DeviceRmFile" })
				Set(name, "True");
			Set("HostReplace", "False");
			Set("DeviceRmDup", "False");
			// With HostUseDir, downloads go into a subfolder named after the serial number.
			string serial = Path.Combine(dir, "In", "SN4711");
			Directory.CreateDirectory(serial);
			File.WriteAllText(Path.Combine(serial, "Inventory.txt"), "old\r\n");
			File.WriteAllText(Path.Combine(dir, "Out", "Prices.txt"), "pc\r\n");
			File.WriteAllText(Path.Combine(dir, "Out", "Stock.txt"), "stock\r\n");
			StartPalCom("");
			Assert.True(WaitLong(() => Desktop.Windows("Pal Communicator") == 1));
			Dock(true, true, "tmp/Pal/Outgoing/Inventory.txt", "new\r\n", "tmp/Pal/Incoming/Prices.txt", "device\r\n");

			Desktop.Press("OK");   // Prices.txt is already on the device
			// Stock.txt is sent after the OK, so its arrival shows that sending went on past the
			// duplicate.
			Assert.True(WaitLong(() => File.Exists(Path.Combine(device, "tmp/Pal/Incoming/Stock.txt"))));
			// With DeviceRmDup off, the device keeps its own copy.
			Assert.Equal("device\r\n", Text(Path.Combine(device, "tmp/Pal/Incoming/Prices.txt")));
			Assert.Contains("Duplicate files", Log);
			Assert.Equal("old\r\nnew\r\n", Text(Path.Combine(serial, "Inventory.txt")));   // HostAppend
			Assert.Equal("old\r\n", Text(Path.Combine(serial, "Backup", "Inventory.txt")));   // HostBackupDup
			Assert.False(File.Exists(Path.Combine(device, "tmp/Pal/Outgoing/Inventory.txt")));   // DeviceRmFile
		}
	
		/// <summary>Shared PC folder with backup and append; the device's incoming folder is backed up before each send.</summary>
		void SetSharedAppendAndDeviceBackup()
		{
			foreach (string name in new[] { "SendFilesEnabled", "HostDirSendAll", "HostBackupDup", "HostAppend", "DeviceRcvBkup" })
				Set(name, "True");
			Set("HostReplace", "False");
			File.WriteAllText(Path.Combine(dir, "In", "Inventory.txt"), "old\r\n");
			File.WriteAllText(Path.Combine(dir, "Out", "Prices.txt"), "pc\r\n");
		}

		void AssertAppendedWithBackupAndSentAfterTheDeviceBackup()
		{
			Assert.True(WaitLong(() => Text(Path.Combine(device, "tmp/Pal/Incoming/Prices.txt")) == "pc\r\n"));
			// Old.txt was moved to Backup before Prices.txt arrived (DeviceRcvBkup).
			Assert.Equal("o\r\n", Text(Path.Combine(device, "tmp/Pal/Incoming/Backup/Old.txt")));
			Assert.Equal("old\r\nnew\r\n", Text(Path.Combine(dir, "In", "Inventory.txt")));
			Assert.Equal("old\r\n", Text(Path.Combine(dir, "In", "Backup", "Inventory.txt")));
		}

		[Fact]
		public void AdvancedWindowDockAppendsInTheSharedFolderAndSendsAfterTheDeviceBackup()
		{
			Set("QuickStartEnabled", "False");
			SetSharedAppendAndDeviceBackup();
			StartPalCom("");
			Assert.True(WaitLong(() => Desktop.Windows("Pal Communicator") == 1));
			Dock(true, true, "tmp/Pal/Outgoing/Inventory.txt", "new\r\n", "tmp/Pal/Incoming/Old.txt", "o\r\n");
			AssertAppendedWithBackupAndSentAfterTheDeviceBackup();
		}

		[Fact]
		public void QuickModeSendReceiveAppendsInTheSharedFolderAndSendsAfterTheDeviceBackup()
		{
			Set("AutoMode", "False");
			SetSharedAppendAndDeviceBackup();
			// Here the unit is docked before the start, unlike the advanced-window case.
			Dock(true, true, "tmp/Pal/Outgoing/Inventory.txt", "new\r\n", "tmp/Pal/Incoming/Old.txt", "o\r\n");
			StartPalCom("");
			Assert.True(WaitLong(() => Desktop.Windows("Transfer") == 1));
			Thread.Sleep(1000);
			Menu(65, 58, 288, 102);   // Data, Send/Receive
			AssertAppendedWithBackupAndSentAfterTheDeviceBackup();
		}

		[Fact]
		public void QuickModeTransferReceivesRunsTheViewsAndCancelDropsTheCheckBoxes()
		{
			Set("AutoMode", "False");
			Set("ExeAuto", "True");
			Set("ExeFileName", "/Windows/system32/notepad.exe");
			Set("ExeArguments", "post-process");
			Dock(true, true, "tmp/Pal/Outgoing/Inventory.txt", "new\r\n");
			StartPalCom("");
			Assert.True(WaitLong(() => Desktop.Windows("Transfer") == 1));
			Thread.Sleep(1000);
			Assert.False(File.Exists(Path.Combine(dir, "In", "Inventory.txt")));   // not AutoMode

			int[] at = Desktop.Position(" ");
			Desktop.Click(at[0] + 21, at[1] + 77);    // Display in NotePad
			Desktop.Click(at[0] + 256, at[1] + 218);  // Transfer (Receive is ticked)
			// An absolute path after notepad.exe is the received file, which tells it apart from
			// the ExeAuto line.
			Assert.True(WaitLong(() => Programs.Contains("notepad.exe /")));
			Assert.Equal("new\r\n", Text(Path.Combine(dir, "In", "Inventory.txt")));
			Assert.Contains("notepad.exe post-process", Programs);   // ExeAuto

			Desktop.Click(at[0] + 336, at[1] + 218);  // Cancel
			Assert.True(palCom.WaitForExit(10000));
			// Cancel clears the ticked box and saves that to LocalStorage.
			Assert.Equal("False", Saved("DisplayNotePad"));
		}
	
		[Fact]
		public void QuickModeSavesTheDeviceConfigurationAndUpdatesTheDeviceFromItAndFromTheDefault()
		{
			Dock(true, true);
			StartPalCom("");
			Assert.True(WaitLong(() => Desktop.Windows("Transfer") == 1));
			Thread.Sleep(1000);
			string pal = Path.Combine(device, "Program Files", "Velrara", "Pal", "Pal.xml");
			string original = Text(pal);
			Menu(73, 80, 308, 126, 628, 128);   // Device, Pal Client configuration files, Save device configuration
			Assert.True(WaitLong(() => Text(Cached("Device/Saved/Pal.xml")) == original));
			Desktop.Press("OK");   // "Save configuration files complete"
			Menu(73, 80, 308, 126, 628, 128);
			Desktop.Press("No");   // "Duplicate File": the saved copy stays
			Desktop.Press("No");
			Desktop.Press("OK");

			File.WriteAllText(pal, "changed");
			Menu(73, 80, 308, 126, 628, 150, 858, 152);   // Update device, Saved configuration
			Assert.True(WaitLong(() => Text(pal) == original));
			File.WriteAllText(pal, "changed");
			Menu(73, 80, 308, 126, 628, 150, 858, 174);   // Update device, Default configuration
			Assert.True(WaitLong(() => Text(pal) == Text(Path.Combine(dir, "Configurations", "Pal.xml"))));
			// PalCom.xml itself is never sent to the device.
			Assert.False(File.Exists(Path.Combine(device, "Program Files", "Velrara", "Pal", "PalCom.xml")));
		}

		[Fact]
		public void QuickModeInstallsPalFromTheProgramsCabsFolder()
		{
			Dock(true, false);
			StartPalCom("");
			Desktop.Press("No");   // "Application not found", asked twice at start; then Device, Install
			Desktop.Press("No");
			Assert.True(WaitLong(() => Desktop.Windows("Transfer") == 1));
			string processes = Path.Combine(device, "rapi-processes.log");
			Menu(73, 80, 308, 82);
			// The wceload.exe line shows that the cab install was started.
			Assert.True(WaitLong(() => (Text(processes) ?? "").Contains("wceload.exe")));
			// The cab's own work on the handheld: it lays out the Pal folder.
			string pal = Path.Combine(device, "Program Files", "Velrara", "Pal");
			Directory.CreateDirectory(pal);
			foreach (string file in new[] { "Pal.xml", "ApplicationList.xml" })
				File.Copy(Path.Combine(Desktop.Top, "Pal", "data", file), Path.Combine(pal, file));
			File.WriteAllText(Path.Combine(pal, "DeviceId.txt"), "SN4711\r\n");
			File.WriteAllText(Path.Combine(pal, "PalConfig.exe"), "");
			File.WriteAllText(Path.Combine(pal, "..", "Setup.log"), "");   // the wizard waits for two entries
			Assert.True(WaitLong(() => Text(processes).Contains("PalConfig.exe")));
			Desktop.Press("OK");   // "Wait for Pal Client to be displayed then Press OK"
			Assert.True(WaitLong(() => File.Exists(Cached("DeviceID.txt"))));
			// The cab is copied to the device's \temp folder and passed to wceload from there.
			Assert.Contains("\\temp\\Pal.cab", Text(processes));
			Assert.True(File.Exists(Path.Combine(device, "temp", "Pal.cab")));
		}

		[Fact]
		public void QuickModeSyncTimeIsSavedAndSetsTheDeviceClockNowAndAfterEachDock()
		{
			Dock(true, true);
			StartPalCom("");
			Assert.True(WaitLong(() => Desktop.Windows("Transfer") == 1));
			Thread.Sleep(1000);
			string processes = Path.Combine(device, "rapi-processes.log");
			Menu(73, 80, 308, 104);   // Device, Sync time on device
			// The date is today's, in M/d/yyyy, with no leading zeros.
			Assert.True(WaitLong(() => (Text(processes) ?? "").Contains("DLMSetTime.exe " + DateTime.Now.ToString("M/d/yyyy"))));
			Assert.True(File.Exists(Path.Combine(device, "Program Files", "Velrara", "Pal", "DLMSetTime.exe")));
			Assert.Equal("True", Saved("SyncTime"));

			string moved = device + ".away";
			// Moving the folder away keeps its content. The pause lets the poll see the undock,
			// and removing the log shows that the next entry comes from the re-dock.
			Directory.Move(device, moved);
			Thread.Sleep(3000);
			File.Delete(Path.Combine(moved, "rapi-processes.log"));
			Directory.Move(moved, device);
			Assert.True(WaitLong(() => (Text(processes) ?? "").Contains("DLMSetTime.exe")));
		}
	
		[Fact]
		public void SettingsSavesItsOptionsAndAModeChangeTakesEffectAtTheNextStart()
		{
			StartPalCom("settings");
			Assert.True(Desktop.WaitForWindows("Data Transfer Settings", 1));
			int[] at = Desktop.Position("Data Transfer Settings");
			Desktop.Click(at[0] + 21, at[1] + 298);   // Use separate directory for each device
			Desktop.Click(at[0] + 448, at[1] + 436);  // Cancel asks first
			Desktop.Press("No");   // "Cancel Edits"
			Desktop.Click(at[0] + 276, at[1] + 41);   // Advanced
			Desktop.Click(at[0] + 364, at[1] + 436);  // OK
			CloseRestartNotice();
			Assert.True(palCom.WaitForExit(10000));   // Settings was the main window
			Assert.Equal("True", Saved("HostUseDir"));
			Assert.Equal("False", Saved("QuickStartEnabled"));

			StartPalCom("");
			Assert.True(WaitLong(() => Desktop.Windows("Pal Communicator") == 1));
			Dock(true, true, "tmp/Pal/Outgoing/Inventory.txt", "new\r\n");   // downloaded with the saved HostUseDir
			// The HostUseDir saved by Settings takes effect, giving a folder per serial number.
			Assert.True(WaitLong(() => File.Exists(Path.Combine(dir, "In", "SN4711", "Inventory.txt"))));
		}

		/// <summary>Reads the modal notice that Settings shows after a mode change and presses its OK.</summary>
		void CloseRestartNotice()
		{
			Assert.True(WaitLong(() => Desktop.Windows("Restart") == 1));
			int[] at = Desktop.Position("Restart");
			// This is the OK button of the Restart notice.
			Desktop.Click(at[0] + 250, at[1] + 69);
		}

		[Fact]
		public void ModeChangeInTheAdvancedWindowRestartsPalComThroughPalComUpdate()
		{
			Set("QuickStartEnabled", "False");
			StartPalCom("");
			Assert.True(WaitLong(() => Desktop.Windows("Pal Communicator") == 1));
			Thread.Sleep(2000);
			int[] at = Desktop.Position("Pal Communicator");
			Desktop.Click(at[0] + 92, at[1] + 13);   // Settings
			Assert.True(Desktop.WaitForWindows("Data Transfer Settings", 1));
			int[] settings = Desktop.Position("Data Transfer Settings");
			Desktop.Click(settings[0] + 364, settings[1] + 436);  // OK with nothing changed closes
			Assert.True(Desktop.WaitForWindows("Data Transfer Settings", 0));
			Thread.Sleep(1000);

			Desktop.Click(at[0] + 92, at[1] + 13);   // Settings
			Assert.True(Desktop.WaitForWindows("Data Transfer Settings", 1));
			settings = Desktop.Position("Data Transfer Settings");
			Desktop.Click(settings[0] + 276, settings[1] + 20);   // Quick Start
			Desktop.Click(settings[0] + 276, settings[1] + 41);   // and back to Advanced
			Desktop.Click(settings[0] + 364, settings[1] + 436);  // OK, the mode unchanged: no Restart notice
			Assert.True(Desktop.WaitForWindows("Data Transfer Settings", 0));
			Assert.Equal(0, Desktop.Windows("Restart"));
			Assert.False(palCom.HasExited);
			Thread.Sleep(1000);

			Desktop.Click(at[0] + 92, at[1] + 13);   // Settings
			Assert.True(Desktop.WaitForWindows("Data Transfer Settings", 1));
			at = Desktop.Position("Data Transfer Settings");
			Desktop.Click(at[0] + 276, at[1] + 20);   // Quick Start
			Desktop.Click(at[0] + 364, at[1] + 436);  // OK
			CloseRestartNotice();
			Assert.True(palCom.WaitForExit(10000));
			// PalComUpdate starts "PalCom.exe transfer", which now opens QuickMode.
			Assert.True(WaitLong(() => Desktop.Windows("Transfer") == 1));
			// PalComUpdate started this PalCom, not palCom, so Dispose would not stop it.
			Desktop.Run("pkill", "-f \"" + dir + "/PalCom.exe\"");
		}

		[Fact]
		public void ViewLogPreviewsTheLogClearLogStartsANewOneAndHelpOpensTheHelpFile()
		{
			StartPalCom("");
			Assert.True(WaitLong(() => Desktop.Windows("Transfer") == 1));
			Menu(63, 36, 288, 38);   // Log, View
			Desktop.Press("Close");          // the print preview
			Menu(63, 36, 288, 60);   // Log, Clear
			Desktop.Press("Yes");            // "Remove Log"
			// After Clear the log holds only its header line.
			Assert.True(WaitLong(() => Log.StartsWith("Velrara Pal Activity Log") && !Log.Contains("Started")));

			int[] at = Desktop.Position(" ");
			Desktop.Click(at[0] + 160, at[1] + 13);   // Help
			Desktop.Click(at[0] + 190, at[1] + 36);   // Help
			Assert.True(WaitLong(() => Programs.Contains("help " + dir + "/Documentation/Pal.chm")));
		}
	
		/// <summary>Starts the advanced window, no AutoMode, with Inventory.txt in the PC folder and on the docked unit; gives the window's corner.</summary>
		int[] StartAdvancedWithInventoryOnEachSide()
		{
			Set("QuickStartEnabled", "False");
			Set("AutoMode", "False");
			File.WriteAllText(Path.Combine(dir, "In", "Inventory.txt"), "pc\r\n");
			Dock(true, true, "tmp/Pal/Outgoing/Inventory.txt", "device\r\n");
			StartPalCom("");
			// Waiting for the connect first means the device tree is filled before any click.
			Assert.True(WaitLong(() => Log.Contains("connected")));
			Assert.True(WaitLong(() => Desktop.Windows("Pal Communicator") == 1));
			Thread.Sleep(1000);
			return Desktop.Position("Pal Communicator");
		}

		[Fact]
		public void AdvancedWindowViewsAndSendsAPcFileAndGetsADeviceFileReplacingAfterAsking()
		{
			string pc = Path.Combine(dir, "In", "Inventory.txt");
			string onDevice = Path.Combine(device, "tmp/Pal/Outgoing/Inventory.txt");
			int[] at = StartAdvancedWithInventoryOnEachSide();

			Desktop.Click(at[0] + 26, at[1] + 144);    // expand the PC tree
			Desktop.Click(at[0] + 148, at[1] + 160);   // Inventory.txt
			Desktop.Click(at[0] + 418, at[1] + 331);   // View
			Desktop.Click(at[0] + 478, at[1] + 370);   // View in Excel
			Assert.True(WaitLong(() => Programs.Contains("excel.exe " + pc)));
			Desktop.Click(at[0] + 418, at[1] + 246);   // send the file to the device folder
			Desktop.Press("Yes");   // "Duplicate File"
			Assert.True(WaitLong(() => Text(onDevice) == "pc\r\n"));

			// Changing the device copy again shows that getting it really copies it back.
			File.WriteAllText(onDevice, "device\r\n");
			Desktop.Click(at[0] + 102, at[1] + 144);   // the PC folder
			Desktop.Click(at[0] + 505, at[1] + 146);   // expand the device tree
			Desktop.Click(at[0] + 590, at[1] + 162);   // Inventory.txt
			Desktop.Click(at[0] + 418, at[1] + 168);   // get the file into the PC folder
			Desktop.Press("Yes");   // "Duplicate File"
			Assert.True(WaitLong(() => Text(pc) == "device\r\n"));
		}
	
		[Fact]
		public void AdvancedWindowTakesADeviceFolderForAWaitingPcFileAndHandlesTheNextDeviceClick()
		{
			int[] at = StartAdvancedWithInventoryOnEachSide();
			Desktop.Click(at[0] + 505, at[1] + 146);   // expand the device tree
			Desktop.Click(at[0] + 590, at[1] + 162);   // its Inventory.txt
			Desktop.Click(at[0] + 26, at[1] + 144);    // expand the PC tree
			Desktop.Click(at[0] + 148, at[1] + 160);   // its Inventory.txt: "Select a device directory"
			Desktop.Click(at[0] + 587, at[1] + 146);   // the device folder; the selection moves to its first file
			Assert.True(Desktop.WaitForWindows("Ready to send file", 1));
			Desktop.Click(at[0] + 587, at[1] + 146);   // the next device click is handled
			// The title really ends with a space, and the anchored search needs it.
			Assert.True(Desktop.WaitForWindows("Select a PC directory to copy to ", 1));
		}

		[Fact]
		public void QuickModeDataSendSendsThePcFilesWhenSendAllIsSet()
		{
			Set("AutoMode", "False");
			Set("SendFilesEnabled", "True");
			Set("HostDirSendAll", "True");
			File.WriteAllText(Path.Combine(dir, "Out", "Prices.txt"), "pc\r\n");
			Dock(true, true);
			StartPalCom("");
			Assert.True(WaitLong(() => Desktop.Windows("Transfer") == 1));
			Thread.Sleep(1000);
			Menu(65, 58, 288, 80);   // Data, Send
			Assert.True(WaitLong(() => Text(Path.Combine(device, "tmp/Pal/Incoming/Prices.txt")) == "pc\r\n"));
		}
	}
}
