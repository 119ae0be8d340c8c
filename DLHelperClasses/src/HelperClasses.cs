using System;
using System.Data;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Terminal.API;

namespace DLHelperClasses
{
	/// <summary>
	/// Class for CE configuration settings, in CE settings are saved on a file with an XML structure
	/// </summary>
	public class CESettings
	{
		public Hashtable settings = new Hashtable();
		
		/// <summary>
		/// Constructor: read the config file 
		/// </summary>
		/// <param name="configfile">path to config file</param>
		public CESettings(string configfile)
		{
			DataSet ds = new DataSet("config");			
			if (File.Exists(configfile))
			{
				ds.ReadXml(configfile);
				// The file must contain a "CESetting" table with "name" and "value" columns. If
				// that table is missing, the indexer returns null and the loop throws.
				foreach (DataRow row in ds.Tables["CESetting"].Rows)
				{
					// Hashtable.Add throws on a duplicate key, so a file that lists the same name
					// twice fails to load.
					settings.Add(row["name"], row["value"]);
				}
			}
			else
			{
				throw new Exception("File not found");
			}
		}

		/// <summary>
		/// Constructor: initialize settings with input array content
		/// </summary>
		/// <param name="StartSettings"></param>
		public CESettings(CESetting[] StartSettings)
		{
			foreach (CESetting set in StartSettings)
			{
				// A repeated Name in the array throws here, for the same reason as a duplicate
				// name in the file.
				settings.Add(set.Name, set.Value);
			}
		}

		/// <summary>
		/// Get the value of specified setting
		/// </summary>
		/// <param name="name">Name of setting</param>
		/// <returns>Value of setting (null if not found)</returns>
		public String getsetting(String name)
		{
			string ret = null;
			if (settings.ContainsKey(name))
			{
				ret = settings[name].ToString();
			}
			else
			{
				ret = null;
			}
			return ret;
		}

		/// <summary>
		/// Set the value of a setting
		/// </summary>
		/// <param name="name">Setting name</param>
		/// <param name="Value">Setting value</param>
		/// <returns>True = saved ok, false = error</returns>
		public Boolean setsetting(String name, String Value)
		{
			bool ret = false;
			// Only existing names can be updated. An unknown name returns false and does not add a
			// new setting.
			if (settings.ContainsKey(name))
			{
				settings[name] = Value;
				ret = true;
			}
			return ret;
		}

		/// <summary>
		/// Write configuration on file
		/// </summary>
		/// <param name="configfile">Destination file</param>
		public void writeSettings(string configfile)
		{
			DataSet ds = new DataSet("config");
			if (File.Exists(configfile))
			{
				ds.ReadXml(configfile);
				// Only names already present in the file are written back, and their order is
				// kept. Settings that exist only in memory are not added to the file.
				foreach (DataRow row in ds.Tables["CESetting"].Rows)
				{
					// Each row's value is copied from the in-memory table, keyed by its name. If a
					// row's name is not in the table, the lookup gives null and ToString throws,
					// so the file is not rewritten.
					row["value"]=settings[row["name"].ToString()].ToString();
				}
				ds.WriteXml(configfile);
			}
			else
			{
				throw new Exception("File not found");
			}
		}
	}
	
	/// <summary>
	/// Set of couples name-value 
	/// </summary>
	public class CESetting
	{
		public CESetting(string name, string value)
		{
			_name = name;
			_value = value;
		}
		private string _value;
		private string _name;
		public string Name
		{
			get
			{
				return _name;
			}
		}
		public string Value
		{
			get
			{
				return _value;
			}
			set
			{
				_value = value;
			}
		}
	}
	
	/// <summary>
	/// Utility methods for CE.
	/// </summary>
	public class Platform
	{
		#region Native Interop
		private const uint SPI_GETPLATFORMTYPE = 0x0101;
		private const uint SPI_GETOEMINFO = 0x0102;

		[DllImport("coredll.dll")]
		private static extern int SystemParametersInfo(
			uint uiAction,
			uint uiParam,
			System.Text.StringBuilder pvParam,
			uint fWiniIni);

		private static string GetSystemParameter(uint uiParam)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder(128);
			// The buffer capacity, 128 characters, is passed as the size limit, so the native call
			// can write no more than that into sb.
			if (SystemParametersInfo(uiParam, (uint)sb.Capacity, sb, 0) == 0)
			{
				throw new ApplicationException("Failed to get system parameter");
			}
			return sb.ToString();
		}

		#endregion Native Interop

		#region SPI_GETPLATFORMTYPE Members

		/// <summary>
		/// Returns a string describing the platform type.
		/// </summary>
		/// <returns></returns>
		public static string GetPlatformType()
		{
			return GetSystemParameter(SPI_GETPLATFORMTYPE);
		}

		#endregion SPI_GETPLATFORMTYPE Members

		#region SPI_GETOEMINFO Members

		/// <summary>
		/// Returns a string describing the OEM manufacturer.
		/// </summary>
		/// <returns></returns>
		public static string GetOEMInfo()
		{
			return GetSystemParameter(SPI_GETOEMINFO);
		}

		#endregion SPI_GETOEMINFO Members
		
		#region Github methods
		
		public static bool GetHasRadio()
		{
			return File.Exists("\\Windows\\Phone.dll");
		}
		public static bool IsDesktopWindows
		{
			get
			{
				return (Environment.OSVersion.Platform != PlatformID.WinCE);
			}
		}
		public static bool IsWindowsCE
		{
			get
			{
				return (Environment.OSVersion.Platform == PlatformID.WinCE);
			}
		}
		
		public static bool IsWindowsMobile
		{
			get
			{
				return IsWindowsMobileStandard || IsWindowsMobileClassic || IsWindowsMobileProfessional;
			}
		}
		public static bool IsWindowsMobileStandard
		{
			get
			{
				return IsWindowsCE && Platform.GetPlatformType() == "SmartPhone";
			}
		}
		public static bool IsWindowsMobileClassic
		{
			get
			{
				// Classic and Professional differ only by whether Phone.dll is present. Both call
				// GetPlatformType, which throws if the native call fails.
				return IsWindowsCE == true && 
					GetHasRadio() == false &&
					Platform.GetPlatformType() == "PocketPC";
			}
		}
		public static bool IsWindowsMobileProfessional
		{
			get
			{
				return IsWindowsCE && 
					GetHasRadio() == true &&
					Platform.GetPlatformType() == "PocketPC";
			}
		}
		#endregion Github methods
		
		public static bool IsEmulator
		{
			get
			{
				// This is an exact comparison with the OEM string, so any other text, including
				// different case, counts as a real device.
				return IsWindowsCE && Platform.GetOEMInfo() == "Microsoft DeviceEmulator";
			}
		}
		public static void AdaptFormToPlatform(Form oneForm)
		{
			// On Windows Mobile the form stays Normal and gets an empty MainMenu. Other CE devices
			// get Maximized instead. In both cases the size is then set to the working area.
			if (IsWindowsMobile)
			{
				oneForm.WindowState = FormWindowState.Normal;
				oneForm.Menu = new System.Windows.Forms.MainMenu();
			}
			else
			{
				oneForm.WindowState = FormWindowState.Maximized;
			}
			oneForm.Width = Screen.PrimaryScreen.WorkingArea.Width;
			oneForm.Height = Screen.PrimaryScreen.WorkingArea.Height;
		}
		/// <summary>
		/// Metodo per riconoscere se il device e' forse dattalogico
		/// </summary>
		public static bool IsVelrara()
		{
			// The checks run in order and stop at the first family that returns a non-empty serial
			// number. Any exception from a family's API counts as "not this family".
			return Platform.SupportsBolognaLegacy() || Platform.SupportsEugeneLegacy() || Platform.SupportsNextGen();
		}
		private static bool SupportsEugeneLegacy()
		{
			string id = "";
			try
			{
				id = UnitAPI.UnitGetSerialNumber();
			}
			catch
			{
				return false;
			}
			if (id == "")
			{
				return false;
			}
			else
			{
				return true;
			}
		}
		private static bool SupportsBolognaLegacy()
		{
			string id = "";
			try
			{
				velrara.device.Device dev = new velrara.device.Device();
				dev.GetSerialNumber(out id);
			}
			catch
			{
				return false;
			}
			if (id == "")
			{
				return false;
			}
			else
			{
				return true;
			}
		}
		private static bool SupportsNextGen()
		{
			string id = "";
			try
			{
				id = Velrara.API.Device.GetSerialNumber();
			}
			catch
			{
				return false;
			}
			if (id == "")
			{
				return false;
			}
			else
			{
				return true;
			}
		}

	}
	/// <summary>
	/// Method to check if another instance of the application is running. Works only on CE
	/// </summary>
	public class SingletonChecker
	{
		public const int NATIVE_ERROR_ALREADY_EXISTS = 183;
		
		[DllImport("coredll.dll", SetLastError = true)]
		private static extern IntPtr CreateMutex(IntPtr lpMutexAttributes, bool InitialOwner, string MutexName);
		
		[DllImport("coredll.dll", SetLastError = true)]
		public static extern bool ReleaseMutex(IntPtr hMutex);

		[DllImport("coredll.dll", SetLastError = true)]
		private static extern bool CloseHandle(IntPtr hObject);
		
		private static IntPtr gMutex = IntPtr.Zero;

		/// <summary>
		/// Used to check if another instance is running.
		/// </summary>
		/// <param name="mutexName"> Mutex name. To find another ocurrency of this app, the mutex name must be the same.</param>
		public static bool IsInstanceRunning(string mutexName)
		{
			// Creating a named mutex that already exists still returns a valid handle, so the only
			// sign of a second instance is the last error being ALREADY_EXISTS. This check must
			// come before any other native call that could overwrite the last error.
			IntPtr MutexHandle = CreateMutex(IntPtr.Zero, true, mutexName);
			if (MutexHandle == IntPtr.Zero)
				throw new ApplicationException("Failure creating mutex: " + Marshal.GetLastWin32Error().ToString("X"));
			if (Marshal.GetLastWin32Error() == NATIVE_ERROR_ALREADY_EXISTS)
			{
				// A previously opened instance of this application was running
				CloseHandle(MutexHandle);
				return true;
			}
			// First instance of this process
			gMutex = MutexHandle;
			return false;
		}
		
		/// <summary>
		/// It's a good practice releasing the mutex for the application when closingd the app.
		/// </summary>
		public static bool Release()
		{
			if (gMutex != IntPtr.Zero)
			{
				return ReleaseMutex(gMutex);
			}
			else
				return false;
		}

	}
	/// <summary>
	///  Read the cpuID on the device, important for registration codes.
	/// </summary>
	public class LoadID
	{
		public string serialNumber;
		
		public LoadID()
		{
			// The presence of Terminal.API.dll decides which API is used. When it is absent, the
			// velrara.device call is made unguarded, so its exceptions reach the caller.
			if (System.IO.File.Exists("\\Windows\\Terminal.API.dll"))
			{
				serialNumber = UnitAPI.UnitGetSerialNumber();
			}
			else
			{
				velrara.device.Device dev = new velrara.device.Device();
				dev.GetSerialNumber(out serialNumber);
			}
		}
		/// <summary>
		/// Static method to save the serial number on a file, usefull to generate registration code.
		/// </summary>
		/// <param name="filename">Filename for the generated file with the cpuid</param>
		public static void SaveIDOnFile(string filename)
		{
			LoadID l = new LoadID();
			// Passing false to the StreamWriter overwrites any existing file. The serial number is
			// always written on the first line.
			StreamWriter sw = new StreamWriter(filename,false);
			sw.WriteLine(l.serialNumber);
			sw.Flush();
			sw.Close();
		}
		/// <summary>
		/// Same as SaveIDOnFile() method, but supporting additional informations (es. user contact information).
		/// </summary>
		/// <param name="filename">Filename for the generated file with the cpuId</param>
		/// <param name="AdditionalInfo">Array of strings containing the additional informations</param>
		public static void SaveIDOnFile(string filename, string[] AdditionalInfo)
		{
			LoadID l = new LoadID();
			StreamWriter sw = new StreamWriter(filename,false);
			sw.WriteLine(l.serialNumber);
			// Each entry goes on its own line after the serial number. A null array throws after
			// the file has already been created.
			foreach (string info in AdditionalInfo)
			{
				sw.WriteLine(info);
			}
			sw.Flush();
			sw.Close();
		}
	}
}
