using System;
using System.Text;

namespace Velrara.API
{
	/// <summary>
	/// Static methods for the device itself (coredll.dll).
	/// </summary>
	public sealed class Device
	{
		/// <summary>
		/// The device ID as text, at most DEVICEID_SIZE bytes with any trailing NUL removed.
		/// Throws DecodeException when the device does not answer.
		/// </summary>
		public static string GetSerialNumber()
		{
			byte[] deviceId = new byte[WinCEApi.DEVICEID_SIZE];
			int bytesReturned;
			if (!WinCEApi.Win32_KernelIoControl(WinCEApi.IOCTL_HAL_GET_DEVICEID, IntPtr.Zero, 0,
				deviceId, deviceId.Length, out bytesReturned))
			{
				throw new DecodeException("Unable to read the device serial number.");
			}
			return Encoding.ASCII.GetString(deviceId, 0, bytesReturned).TrimEnd('\0');
		}
	}
}
