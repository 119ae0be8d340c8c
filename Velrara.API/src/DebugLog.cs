using System;

namespace Velrara.API
{
	/// <summary>
	/// Summary description for DebugLog.
	/// </summary>
	internal sealed class DebugLog : IDisposable
	{
		private System.IO.StreamWriter sw;

		public DebugLog()
		{}

		public void OpenLog(string sModuleName)
		{
		}

		public void Log(string sMsg)
		{
		}
	
		/// <summary>
		/// Keeps everything up to and including the last backslash: "\Program Files\App\App.exe"
		/// gives "\Program Files\App\". With no backslash the result is empty.
		/// </summary>
		public static string GetAppPath()
		{
			string AppPath;
			// Fetch the assembly executable path. We also cut off the filename 
			// to get just the path.
			AppPath = System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase;
			AppPath = AppPath.Substring(0, AppPath.LastIndexOf("\\") + 1);
			return AppPath;
		}

		public void Dispose()
		{
			// The writer is released only if one was assigned.
			if (sw != null)
			{
				sw.Flush();
				sw.Close();
			}
		}
	}
}
