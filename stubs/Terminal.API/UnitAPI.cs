// Stand-in for Terminal.API, the device SDK of another handheld family. It answers the serial
// number of the stand-in device: this machine's /etc/machine-id.
using System.IO;

namespace Terminal.API
{
	public static class UnitAPI
	{
		public static string UnitGetSerialNumber()
		{
			return File.ReadAllText("/etc/machine-id").Trim();
		}
	}
}
