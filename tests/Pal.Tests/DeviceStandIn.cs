using System;
using System.IO;
using System.Threading;

namespace Pal.Tests
{
	/// <summary>
	/// The scan file of the device stand-in, shared by the whole test run: the native reader
	/// takes DECODE_SCAN_FILE once, when the first decoder request is posted.
	/// </summary>
	static class DeviceStandIn
	{
		public static readonly string ScanFile = Path.Combine(Path.GetTempPath(), "pal-tests-scans-" + Guid.NewGuid().ToString("N") + ".txt");

		static DeviceStandIn()
		{
			File.WriteAllText(ScanFile, "");
			Environment.SetEnvironmentVariable("DECODE_SCAN_FILE", ScanFile);
		}

		public static string Serial
		{
			get { return File.ReadAllText("/etc/machine-id").Trim(); }
		}

		public static void Scan(string text)
		{
			File.AppendAllText(ScanFile, text + "\n");
		}

		/// <summary>Waits up to five seconds (or the seconds given) for the condition.</summary>
		public static bool WaitFor(Func<bool> condition, int seconds = 5)
		{
			for (int i = 0; i < seconds * 20 && !condition(); i++)
				Thread.Sleep(50);
			return condition();
		}
	}
}
