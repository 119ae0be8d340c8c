/*
 * Wraps coredll.dll calls for device handles, events and local memory, plus word-packing helpers.
 * DecodeHandle opens devices with CreateFile and closes them with CloseHandle. DecodeEvent creates
 * an event, waits on it and wakes it through SetEvent, which, like PulseEvent and ResetEvent, goes
 * through EventModify with a function code. DecodeHandle borrows 4-byte blocks from AllocHLocal
 * and returns them through FreeHLocal. Every import sets SetLastError, so
 * Marshal.GetLastWin32Error is meaningful right after a failed call.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace Velrara.API
{
	/// <summary>
	/// Managed wrapper for CoreDLL methods.
	/// </summary>
	internal class WinCEApi
	{
		#region 32-bit CoreDLL Imports

		[DllImport("coredll.dll", EntryPoint="CreateFile", SetLastError=true)]
		public static extern IntPtr Win32_CreateFile(
			string lpFileName, //LPCTSTR
			int dwDesiredAccess, //DWORD
			int dwShareMode, //DWORD
			IntPtr lpSecurityAttributes, //LPSECURITY_ATTRIBUTES
			int dwCreationDispostion, //DWORD
			int dwFlagsAndAttributes, //DWORD
			IntPtr hTemplateFile); //HANDLE
		
		[DllImport("coredll.dll", EntryPoint="CloseHandle", SetLastError=true)]
		public static extern bool Win32_CloseHandle(
			IntPtr hObject); //HANDLE

		[DllImport("coredll.dll", EntryPoint="CreateEvent", SetLastError=true)]
		public static extern IntPtr Win32_CreateEvent(
			IntPtr lpEventAttributes, //LPSECURITY_ATTRIBUTES
			bool bManualReset, //BOOL
			bool bInitialState, //BOOL
			string lpName); //LPCTSTR

		[DllImport("coredll.dll", EntryPoint="WaitForSingleObject", SetLastError=true)]
		public static extern uint Win32_WaitForSingleObject(
			IntPtr hHandle, //HANDLE
			uint dwMilliseconds); //DWORD

		[DllImport("coredll.dll", EntryPoint="KernelIoControl", SetLastError=true)]
		public static extern bool Win32_KernelIoControl(
			uint dwIoControlCode, //DWORD
			IntPtr lpInBuf, //LPVOID
			int nInBufSize, //DWORD
			byte[] lpOutBuf, //LPVOID
			int nOutBufSize, //DWORD
			out int lpBytesReturned); //LPDWORD

		public const uint IOCTL_HAL_GET_DEVICEID = 0x01010054;

		public const long ERROR_SUCCESS = 0;
		public const int INVALID_HANDLE_VALUE = 0;
		public const uint WAIT_OBJECT_0 = 0x00000000;
		public const uint WAIT_ABANDONED = 0x00000080;
		public const uint WAIT_ABANDONED_0 = 0x00000080;
		public const uint WAIT_FAILED = 0xFFFFFFFF;
		/// <summary>
		/// INFINITE makes WaitForSingleObject block with no timeout; DecodeEvent compares the
		/// result with WAIT_OBJECT_0 and stops listening on anything else.
		/// </summary>
		public const uint INFINITE = 0xFFFFFFFF;
		public const uint WAIT_TIMEOUT	= 258;

		#endregion 32-bit CoreDLL Imports

		#region 64-bit CoreDLL Imports

		[DllImport("coredll.dll", EntryPoint="EventModify", SetLastError=true)]
		private static extern int Win32_EventModify(
			IntPtr hEvent,
			uint function
			);

		[DllImport("coredll.dll", EntryPoint="LocalAlloc", SetLastError=true)]
		private static extern IntPtr Win32_LocalAlloc(int uFlags, int uBytes);

		[DllImport("coredll.dll", EntryPoint="LocalFree", SetLastError=true)]
		private static extern IntPtr Win32_LocalFree(IntPtr hMem);

		[DllImport("coredll.dll", EntryPoint="LocalReAlloc", SetLastError=true)]
		private static extern IntPtr Win32_LocalReAlloc(IntPtr hMem, int uBytes, int fuFlags);

		#endregion 64-bit CoreDLL Imports

		#region Constants

		public const int DEVICEID_SIZE = 36;

		public const int EVENT_PULSE = 1;
		public const int EVENT_RESET = 2;
		public const int EVENT_SET = 3;

		// LocalAlloc Flags
		private const int LMEM_FIXED = 0x0000;
		private const int LMEM_MOVEABLE = 0x0002;
		private const int LMEM_ZEROINIT = 0x0040;
		private const int LPTR = LMEM_FIXED | LMEM_ZEROINIT;

		#endregion Constants

		#region WinCEApi Members

		public static bool SetEvent(IntPtr hEvent)
		{
			// StopScanListener uses this to release the listener thread's wait; a nonzero
			// EventModify result becomes true through Convert.ToBoolean.
			return Convert.ToBoolean(Win32_EventModify(hEvent, EVENT_SET));
		}

		public static bool PulseEvent(IntPtr hEvent)
		{
			return Convert.ToBoolean(Win32_EventModify(hEvent, EVENT_PULSE));
		}

		public static bool ResetEvent(IntPtr hEvent)
		{
			return Convert.ToBoolean(Win32_EventModify(hEvent, EVENT_RESET));
		}
			
		#endregion WinCEApi Members

		#region Memory methods

		public static IntPtr AllocHLocal(int cb)
		{
			// LPTR gives a fixed, zero-filled block, so the handle is usable directly as a
			// pointer; a failed allocation returns IntPtr.Zero, which DecodeHandle checks before
			// use.
			return Win32_LocalAlloc(LPTR, cb);
		}

		public static void FreeHLocal(IntPtr hLocal)
		{
			if (!hLocal.Equals(IntPtr.Zero)) 
			{
				// LocalFree returns NULL on success and the handle back on failure, so any nonzero
				// result is turned into a Win32Exception carrying the last error.
				if (!IntPtr.Zero.Equals(Win32_LocalFree(hLocal)))
				{
					throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
				}
				hLocal=IntPtr.Zero;
			}
		}

		public static IntPtr ReAllocHLocal(IntPtr pv, int cb)
		{
			// LMEM_MOVEABLE lets the block move, so callers must use the returned pointer rather
			// than pv.
			IntPtr pNew = Win32_LocalReAlloc(pv, cb, LMEM_MOVEABLE);
			if (pNew.Equals(IntPtr.Zero))
			{
				throw new OutOfMemoryException();
			}
			return pNew;
		}

		public static int GetLowWord(int dwordValue)
		{
			return dwordValue & 0x0000FFFF;
		}

		public static int GetHighWord(int dwordValue)
		{
			// The mask is needed because >> on an int keeps the sign: 0x80000000 >> 16 gives
			// 0xFFFF8000, which masks to 0x8000.
			return (dwordValue >> 16) & 0x0000FFFF;
		}

		public static int MakeDWord(Int16 loValue, Int16 hiValue)
		{
			// Masking loValue stops sign extension from filling the high half: lo = -1 and hi = 1
			// give 0x10000 | 0xFFFF = 0x1FFFF, where an unmasked -1 would have produced -1.
			return (hiValue * 65536) | (loValue & 0x0000FFFF);
		}

		#endregion Memory methods
	}
}
