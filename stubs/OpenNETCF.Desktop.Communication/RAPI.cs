// Stand-in for OpenNETCF.Desktop.Communication (RAPI and ActiveSync on the PC). The docked handheld
// is the folder named by the environment variable RAPI_DEVICE_ROOT: device paths ("\Program
// Files\...") map into it, each part matched case-insensitively as on the device, and the device is
// present while the folder exists. CreateProcess appends the program and its arguments as one line
// to rapi-processes.log in that folder; the OS version is read from osversion.txt there
// ("major.minor.build", 5.2.21000 when the file is missing).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;

namespace OpenNETCF.Desktop.Communication
{
	public delegate void ActiveHandler();
	public delegate void AnswerHandler();
	public delegate void DisconnectHandler();

	public class RAPIException : Exception
	{
		public RAPIException(string message) : base(message) { }
	}

	public struct OSVERSIONINFO
	{
		public int dwMajorVersion;
		public int dwMinorVersion;
		public int dwBuildNumber;
	}

	public class FileInformation
	{
		public string FileName;
	}

	public class FileList : List<FileInformation>
	{
	}

	/// <summary>
	/// Raises Answer and Active from its own thread when the device folder appears, and Disconnect
	/// when it goes.
	/// </summary>
	public class ActiveSync
	{
		public bool ConnectAsGuestOnly;
		public event ActiveHandler Active;
		public event AnswerHandler Answer;
		public event DisconnectHandler Disconnect;

		internal ActiveSync()
		{
			Thread watcher = new Thread(Watch);
			watcher.IsBackground = true;
			watcher.Start();
		}

		private void Watch()
		{
			bool docked = RAPI.Root != null && Directory.Exists(RAPI.Root);
			while (true)
			{
				Thread.Sleep(250);
				bool now = RAPI.Root != null && Directory.Exists(RAPI.Root);
				if (now && !docked)
				{
					if (Answer != null) Answer();
					if (Active != null) Active();
				}
				else if (!now && docked && Disconnect != null)
				{
					Disconnect();
				}
				docked = now;
			}
		}
	}

	public class RAPI : IDisposable
	{
		public enum RAPIFileAttributes
		{
			ReadOnly = 0x1,
			Hidden = 0x2,
			System = 0x4,
			Directory = 0x10,
			Archive = 0x20,
			Normal = 0x80
		}

		internal static string Root
		{
			get { return Environment.GetEnvironmentVariable("RAPI_DEVICE_ROOT"); }
		}

		private ActiveSync activeSync;

		public bool DevicePresent
		{
			get { return Root != null && Directory.Exists(Root); }
		}

		public bool Connected { get; private set; }

		public ActiveSync ActiveSync
		{
			get { return activeSync ?? (activeSync = new ActiveSync()); }
		}

		public void Connect(bool waitForInit)
		{
			Connected = DevicePresent;
		}

		public void Disconnect()
		{
			Connected = false;
		}

		public void Dispose()
		{
			Connected = false;
		}

		/// <summary>The RAPI session is the process's, as CeRapiInit's is, so a docked device answers any instance.</summary>
		private void CheckConnected()
		{
			if (!DevicePresent)
				throw new RAPIException("Device not connected");
		}

		/// <summary>The PC path of a device path; parts that do not exist yet keep their spelling.</summary>
		private static string Map(string devicePath)
		{
			string path = Root;
			foreach (string part in devicePath.Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string found = Directory.Exists(path)
					? Directory.GetFileSystemEntries(path).FirstOrDefault(e => string.Equals(Path.GetFileName(e), part, StringComparison.OrdinalIgnoreCase))
					: null;
				path = found ?? Path.Combine(path, part);
			}
			return path;
		}

		private static string MapExisting(string devicePath)
		{
			string path = Map(devicePath);
			if (!File.Exists(path) && !Directory.Exists(path))
				throw new RAPIException("Could not find file " + devicePath);
			return path;
		}

		public bool DeviceFileExists(string remoteFileName)
		{
			CheckConnected();
			string path = Map(remoteFileName);
			return File.Exists(path) || Directory.Exists(path);
		}

		public void DeleteDeviceFile(string fileName)
		{
			CheckConnected();
			File.Delete(MapExisting(fileName));
		}

		public void CopyFileToDevice(string localFile, string remoteFile)
		{
			CopyFileToDevice(localFile, remoteFile, false);
		}

		public void CopyFileToDevice(string localFile, string remoteFile, bool overwrite)
		{
			CheckConnected();
			string target = Map(remoteFile);
			if (File.Exists(target) && !overwrite)
				throw new RAPIException("File exists " + remoteFile);
			File.Copy(localFile, target, true);
		}

		public void CopyFileFromDevice(string localFile, string remoteFile)
		{
			CopyFileFromDevice(localFile, remoteFile, false);
		}

		public void CopyFileFromDevice(string localFile, string remoteFile, bool overwrite)
		{
			CheckConnected();
			File.Copy(MapExisting(remoteFile), localFile, overwrite);
		}

		public void CopyFileOnDevice(string existingFile, string newFile)
		{
			CopyFileOnDevice(existingFile, newFile, true);
		}

		public void CopyFileOnDevice(string existingFile, string newFile, bool overwrite)
		{
			CheckConnected();
			File.Copy(MapExisting(existingFile), Map(newFile), overwrite);
		}

		public void CreateDeviceDirectory(string pathName)
		{
			CheckConnected();
			string path = Map(pathName);
			if (Directory.Exists(path))
				throw new RAPIException("Directory exists " + pathName);
			Directory.CreateDirectory(path);
		}

		/// <summary>
		/// The files and folders matching the last part of fileName ("*.*", "*", "name.*"), null when
		/// the folder does not exist.
		/// </summary>
		public FileList EnumFiles(string fileName)
		{
			CheckConnected();
			int cut = fileName.LastIndexOf('\\');
			string folder = Map(cut > 0 ? fileName.Substring(0, cut) : "");
			if (!Directory.Exists(folder))
				return null;
			string pattern = fileName.Substring(cut + 1);
			Regex match = new Regex("^" + Regex.Escape(pattern == "*.*" ? "*" : pattern).Replace(@"\*", ".*").Replace(@"\?", ".") + "$", RegexOptions.IgnoreCase);
			FileList list = new FileList();
			foreach (string entry in Directory.GetFileSystemEntries(folder).OrderBy(e => e, StringComparer.Ordinal))
			{
				if (match.IsMatch(Path.GetFileName(entry)))
					list.Add(new FileInformation { FileName = Path.GetFileName(entry) });
			}
			return list;
		}

		public RAPIFileAttributes GetDeviceFileAttributes(string fileName)
		{
			CheckConnected();
			string path = MapExisting(fileName);
			return Directory.Exists(path) ? RAPIFileAttributes.Directory : RAPIFileAttributes.Normal;
		}

		public void CreateProcess(string applicationName)
		{
			CreateProcess(applicationName, "");
		}

		public void CreateProcess(string applicationName, string commandLine)
		{
			CheckConnected();
			File.AppendAllText(Path.Combine(Root, "rapi-processes.log"), (applicationName + " " + commandLine).Trim() + "\n");
		}

		public void GetDeviceVersion(out OSVERSIONINFO version)
		{
			CheckConnected();
			string file = Path.Combine(Root, "osversion.txt");
			string[] parts = (File.Exists(file) ? File.ReadAllText(file).Trim() : "5.2.21000").Split('.');
			version = new OSVERSIONINFO();
			version.dwMajorVersion = int.Parse(parts[0]);
			version.dwMinorVersion = int.Parse(parts[1]);
			version.dwBuildNumber = int.Parse(parts[2]);
		}
	}
}
