using System;
using System.Text;
using Microsoft.WindowsCE.Forms;

namespace Velrara.API
{
	/// <summary>
	/// Summary description for DecodeHandle.
	/// </summary>
	public sealed class DecodeHandle : IDisposable
	{
		#region Members
		private IntPtr hFile;
		private bool disposed;
		#endregion Members

		#region public properties
		internal IntPtr Handle
		{
			get { return hFile; }
		}
		#endregion public properties
	
		#region constructors
		public DecodeHandle(int dcdNumber)
		{
			// Device names are "DCD" plus the number and a colon, so 1 gives "DCD1:".
			string sFile = "DCD" + dcdNumber.ToString() + ":";
			hFile = WinCEApi.Win32_CreateFile(sFile, 3,	0, IntPtr.Zero,
				3, 0, IntPtr.Zero);
			// CreateFile reports failure as -1, not zero. The field is cleared before throwing so
			// Dispose will not close it.
			if ((int)hFile == -1)
			{
				hFile=IntPtr.Zero;
				throw new DecodeException("Unable to open a handle to the decoding device.");
			}
		}
		#endregion constructors

		#region constructors
		// Opens a device based on the capabilites (bar/mag/rfid)
		public DecodeHandle(DecodeDeviceCap deviceType)
		{
			// Picks the first device whose caps contain every requested bit. Array slots are
			// zero-based but device names are one-based, so slot 0 opens "DCD1:".
			int i=0;
			string sFile="";
			DecodeDeviceCap[] dcdArray = Decode.EnumDevices();
			if (dcdArray != null)
			{
				for (i=0; i<dcdArray.Length; i++)
				{
					if ((dcdArray[i] & deviceType) == deviceType)
						break;
				}
			}
			// A loop that ran to the end leaves i equal to the length, which means no device
			// matched.
			if (dcdArray != null && i<dcdArray.Length)
			{
				sFile = "DCD" + (i+1).ToString() + ":";
				hFile = WinCEApi.Win32_CreateFile(sFile, 3,	0,IntPtr.Zero,
					3,	0, IntPtr.Zero);
				if ((int)hFile == -1)
				{
					hFile=IntPtr.Zero;
					throw new DecodeException("Unable to open a handle to the decoding device.");
				}
			}
			else
			{
				// Couldn't open it (match any).
				// Note, Decode.EnumDevices never throws, it returns null when the devices cannot be enumerated.
				throw new DecodeException("Unable to open a handle to the decoding device.");
			}

		}
		#endregion constructors

		#region DecodeHandle methods
		/// <summary>
		/// A plain cast, so bits that are not named in the enum are kept.
		/// </summary>
		public DecodeDeviceCap GetDeviceCaps()
		{
			// Returns a DecodeDeviceCap enum
			return (DecodeDeviceCap)DecodeWrapApi.Unmanaged_DecodeGetDeviceCaps(hFile);
		}

		public string GetFriendlyName()
		{
			// The 4-byte native slot is only for the DLL to write a length into. Its value is
			// never read back, and it is freed right after the call.
			StringBuilder strBuild = new StringBuilder(DecodeWrapApi.MaxStringLength);
			IntPtr strLen = WinCEApi.AllocHLocal(4);
			if (strLen == IntPtr.Zero)
			{
				return string.Empty;
			}
			bool bRet = DecodeWrapApi.Unmanaged_DecodeGetFriendlyName(hFile, strLen, strBuild, DecodeWrapApi.MaxStringLength);
			WinCEApi.FreeHLocal(strLen);
			if (bRet)
			{
				return strBuild.ToString();
			}
			else
			{
				return string.Empty;
			}
		}
		

		// Purpose: Forces data decoding outside the scanner's autotrigger mode and/or trigger sequence.
		// Argument: st - Determines the type of data to be decoded where the value is part of the DecodeInputType enum.
		// Argument: timeout - Specifies the time in 100ms increments the scanner will attempt to decode data.
		//                     The minimum acceptable parameter value is 0.  The maximum acceptable parameter value is 255.
		//					   A value of 0 specifies an indefinite period.
		public bool SoftTrigger(DecodeInputType inputType, int timeout)
		{
			return DecodeWrapApi.Unmanaged_DecodeSoftTrigger(hFile, (int)inputType, timeout);
		}

		public bool SoftTriggerStop()
		{
			return DecodeWrapApi.Unmanaged_DecodeSoftTriggerStop();
		}

		// Synchronous test query
		public int PostRequestWait(DecodeRequest reqType)
		{
			return DecodeWrapApi.Unmanaged_DecodePostRequestWait(hFile, (int)reqType);
		}

		// Asynchronous with message method
		public int PostRequestMsg(DecodeRequest reqType, MessageWindow wnd, uint uMsg)
		{
			return DecodeWrapApi.Unmanaged_DecodePostRequestMsg(hFile, (int)reqType, wnd.Hwnd, uMsg);
		}

		// Not used with the event method
		public bool CancelRequest(int reqID)
		{
			return DecodeWrapApi.Unmanaged_DecodeCancelRequest(hFile, reqID);
		}

		/// <summary>
		/// Returns null on error (-1) and an empty string when the queue is empty (0). Otherwise
		/// returns the text, with a trailing NUL removed if the count includes it: a count of 5 for
		/// "ABCD\0" gives "ABCD".
		/// </summary>
		public string ReadString(int reqID, ref CodeId codeID)
		{
			StringBuilder strBuild = new StringBuilder(DecodeWrapApi.MaxStringLength);
			string returnStr = null;
			int strLen = -1;
			
			IntPtr strLenPtr = WinCEApi.AllocHLocal(4);
			if (strLenPtr != IntPtr.Zero)
			{
				// Passes one less than the buffer capacity as the maximum length.
				strLen = DecodeWrapApi.Unmanaged_DecodeReadString(hFile, reqID, strLenPtr,
					strBuild, DecodeWrapApi.MaxStringLength -1, ref codeID);
			}
			WinCEApi.FreeHLocal(strLenPtr);
			switch (strLen)
			{
				case -1: // An error has occured
					returnStr = null;
					break;
				case 0: // No data available, queue empty
					returnStr = string.Empty;
					break;
				default:
				{
					//If you don't want the trailing 0 (the marshaled text already ends before it)
					returnStr = strBuild.ToString();
					if (returnStr.Length >= strLen && returnStr[strLen-1] == 0)
					{
						returnStr = returnStr.Substring(0,strLen-1);
					}
					break;
				}
			}
			return returnStr;
		}

		/// <summary>
		/// For callers that do not need the symbology; the code ID is read and discarded.
		/// </summary>
		public string ReadString(int reqID)
		{
			CodeId codeID = CodeId.NoData;
			return ReadString(reqID, ref codeID);
		}

		public bool FlushData()
		{
			return DecodeWrapApi.Unmanaged_DecodeFlushData(hFile);
		}

		public CodeId GetCodeId(int reqID)
		{
			return DecodeWrapApi.Unmanaged_DecodeGetCodeID(hFile, reqID);
		}
		#endregion DecodeHandle methods

		#region IDisposable
		public void Dispose()
		{
			//Calls the Dispose overload.
			Dispose(true);
			//Stops GC from deallocating this object
			GC.SuppressFinalize(this);
		}

		//This procedure actually implements the IDisposable 
		// interface pattern and is invoked by Dispose()
		private void Dispose(bool disposing)
		{
			if(!disposed)
			{
				// A zero handle means the device was never opened or is already closed, so a
				// repeated Dispose does nothing.
				if (hFile != System.IntPtr.Zero)
				{
					WinCEApi.Win32_CloseHandle(hFile);
					hFile = IntPtr.Zero;
				}
			}
		}
		#endregion IDisposable
	}
}
