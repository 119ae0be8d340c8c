/*
 * Declares the native decodeApi.dll entry points that Decode, DecodeHandle and DecodeEvent call,
 * each bound by EntryPoint to a managed name prefixed Unmanaged_. Per-device calls take the IntPtr
 * held by a DecodeHandle as hFile. Array calls take an explicit count, which Decode always fills
 * from the array's Length. No declaration sets SetLastError, so callers learn of failure only from
 * return values.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Velrara.API
{
	/// <summary>
	/// Summary description for DecodeWrapApi.
	/// </summary>
	internal class DecodeWrapApi
	{
		/// <summary>
		/// Capacity in characters of the StringBuilders that DecodeHandle passes to GetFriendlyName
		/// and ReadString; ReadString is told one less (255) than the capacity.
		/// </summary>
		public const int MaxStringLength = 256;

		[DllImport("decodeApi.dll", EntryPoint="DecodeGetParam")]
		public static extern int Unmanaged_GetParam(int index);

		[DllImport("decodeApi.dll", EntryPoint="DecodeGetParams")]
		public static extern bool Unmanaged_GetParams(DecodeParam[] paramArray, int paramCount);

		[DllImport("decodeApi.dll", EntryPoint="DecodeSetParam")]
		public static extern bool Unmanaged_SetParam(int index, int val);

		[DllImport("decodeApi.dll", EntryPoint="DecodeSetParams")]
		public static extern bool Unmanaged_SetParams(DecodeParam[] paramArray, int paramCount);

		/// <summary>
		/// Returns a pointer-sized value, which Decode.TestParams widens with ToInt64.
		/// </summary>
		[DllImport("decodeApi.dll", EntryPoint="DecodeTestParams")]
		public static extern IntPtr Unmanaged_DecodeTestParams(DecodeParam[] paramArray, int paramCount);

		[DllImport("decodeApi.dll", EntryPoint="DecodeGetParamLimits")]
		public static extern bool Unmanaged_GetParamLimits(DecodeParamLimit[] paramArray, int paramCount);

		[DllImport("decodeApi.dll", EntryPoint="DecodeGetWedge")]
		public static extern bool Unmanaged_DecodeGetWedge(int inputType);

		[DllImport("decodeApi.dll", EntryPoint="DecodeSetWedge")]
		public static extern bool Unmanaged_DecodeSetWedge(int inputType, bool enable);

		[DllImport("decodeApi.dll", EntryPoint="DecodeGetDeviceCaps")]
		public static extern int Unmanaged_DecodeGetDeviceCaps(IntPtr hFile);

		/// <summary>
		/// Decode.EnumDevices passes a 9-element array that this call fills with one capability
		/// mask per device; slot i corresponds to the device DecodeHandle opens as DCD{i+1}:.
		/// </summary>
		[DllImport("decodeApi.dll", EntryPoint="DecodeEnumDevices")]
		public static extern bool Unmanaged_DecodeEnumDevices(int[] deviceCaps);

		[DllImport("decodeApi.dll", EntryPoint="DecodeSoftTrigger")]
		public static extern bool Unmanaged_DecodeSoftTrigger(IntPtr hFile, int inputType, int timeout);

		[DllImport("decodeApi.dll", EntryPoint="DecodePostRequestWait")]
		public static extern int Unmanaged_DecodePostRequestWait(IntPtr hFile, int reqType);

		/// <summary>
		/// Returns a request ID, or -1 when the request is refused; DecodeEvent then waits on
		/// hEvent and cancels this ID with DecodeCancelRequest when it stops listening.
		/// </summary>
		[DllImport("decodeApi.dll", EntryPoint="DecodePostRequestEvent")]
		public static extern int Unmanaged_DecodePostRequestEvent(IntPtr hFile, int reqType, IntPtr hEvent);

		[DllImport("decodeApi.dll", EntryPoint="DecodePostRequestMsg")]
		public static extern int Unmanaged_DecodePostRequestMsg(IntPtr hFile, int reqType, IntPtr hWnd, uint uMsg);

		[DllImport("decodeApi.dll", EntryPoint="DecodeCancelRequest")]
		public static extern bool Unmanaged_DecodeCancelRequest(IntPtr hFile, int reqID);

		/// <summary>
		/// Returns the data length, -1 on error or 0 when the queue is empty; strLen is a 4-byte
		/// LocalAlloc block, and codeID receives the CodeId of the data read.
		/// </summary>
		[DllImport("decodeApi.dll", EntryPoint="DecodeReadString")]
		public static extern int Unmanaged_DecodeReadString(IntPtr hFile, int reqID, 
			IntPtr strLen, StringBuilder lpString, int nMaxLen, ref CodeId codeID);

		[DllImport("decodeApi.dll", EntryPoint="DecodeFlushData")]
		public static extern bool Unmanaged_DecodeFlushData(IntPtr hFile);

		[DllImport("decodeApi.dll", EntryPoint="DecodeGetFriendlyName")]
		public static extern bool Unmanaged_DecodeGetFriendlyName(IntPtr hFile,
			IntPtr strLen, StringBuilder lpString, int nMaxLen);

		[DllImport("decodeApi.dll", EntryPoint="DecodeGoodRead")]
		public static extern bool Unmanaged_DecodeGoodRead(uint beepType);

		[DllImport("decodeApi.dll", EntryPoint="DecodeSoftTriggerStop")]
		public static extern bool Unmanaged_DecodeSoftTriggerStop();

		[DllImport("decodeApi.dll", EntryPoint="DecodeGetCodeID")]
		public static extern CodeId Unmanaged_DecodeGetCodeID(IntPtr hFile, int reqID);
	}
}
