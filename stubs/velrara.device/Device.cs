// Stand-in for velrara.device, the device SDK of the legacy handheld family. It answers the serial
// number of the stand-in device: this machine's /etc/machine-id.
using System.IO;

namespace velrara.device
{
	public class Device
	{
		public void GetSerialNumber(out string serialNumber)
		{
			serialNumber = File.ReadAllText("/etc/machine-id").Trim();
		}
	}
}
