using System;

namespace Velrara.API
{
	public enum DecodeErrorCode : uint
	{
		/// <summary>
		/// Stored as uint because these values have the high bit set.
		/// </summary>
		ParamIndex = 0xA00F0000,
		ParamMin = 0xA00F0001,
		ParamMax = 0xA00F0002,
		ParamTrigBusy = 0xA00F0003
	}


	// Struct to hold the data for the Set/Get params methods
	public struct DecodeParam
	{
		public int index;
		public int val;
	}

	// Struct to hold the limit data for the Get param limits method
	public struct DecodeParamLimit
	{
		public int index;
		public int min;
		public int max;
	}

	public enum CodeId
	{
		NoData					= 0,
		Code39					= 1,
		Standard25				= 2,
		Matrix25				= 3,
		Interleaved25			= 4,
		Codabar					= 5,
		Code93					= 7,
		Code128					= 8,
		UPCA					= 9,
		UPCE					= 10,
		EAN13					= 11,
		EAN8					= 12,
		MSI						= 14,
		MagStripeData			= 15,
		GS1_14					= 17,
		GS1Limited				= 18,
		GS1Expanded				= 19,
		Code16K					= 20,
		Code49					= 21,
		PDF417					= 22,
		Datamatrix				= 23,
		Maxicode				= 24,
		Trioptic				= 25,
		Pharmacode39			= 26,
		RFID					= 27,
		MicroPDF417				= 29,
		UCCComposite			= 30,
		QRCode					= 31,
		AztecCode				= 32,
		Postal					= 34
	}

	// Bit flag for One-Of-Many (OOM), One-Of-Many Create Events (OOMCE) vars
	[Flags]
	public enum DecodeDeviceCap : int
	{
		/// <summary>
		/// DecodeHandle matches a device only when all requested bits are present.
		/// </summary>
		Exists		= 0x0001,
		Barcode		= 0x0002,
		Msr			= 0x0004,
		Rfid		= 0x0008,
		Spotbeam	= 0x0020
	}

	// Bit flag for DecodeSoftTrigger and DecodeGetWedge/SetWedge
	[Flags]
	public enum DecodeInputType : int
	{
		None		= 0,
		Barcode		= 0x1000,
		Msr			= 0x2000,
		Rfid		= 0x4000
	}

	// Bit flag for Synchronous test and Async requests
	[Flags]
	public enum DecodeRequest : int
	{
		// Add this flag to the currently selected request (others must be zero)
		// to create a request with the PostRecurring set TRUE.
		// Close to identical to the OOM-version of the Create Event.
		PostRecurring = 0x0100
	};

	/// <summary>
	/// LabelRead and TagWrite are both 0 and cannot be told apart. TagWriteFailed (3) includes the
	/// TagRead bit.
	/// </summary>
	[Flags]
	public enum DecodeGoodReadBeepType : uint
	{
		LabelRead		= 0x0000,
		TagRead			= 0x0001,
		TagWrite		= 0x0000,
		TagWriteFailed	= 0x0003
	}

	/// <summary>
	/// Static methods for interfacing with the Decode API wrapper (decodeApi.dll).
	/// </summary>
	public sealed class Decode
	{
		public static int GetParam(int index)
		{
			return DecodeWrapApi.Unmanaged_GetParam(index);
		}

		/// <summary>
		/// A null array throws NullReferenceException when Length is read.
		/// </summary>
		public static bool GetParams(DecodeParam[] paramArray)
		{
			return DecodeWrapApi.Unmanaged_GetParams(paramArray, paramArray.Length);
		}

		public static bool SetParam(int index, int val)
		{
			return DecodeWrapApi.Unmanaged_SetParam(index, val);
		}

		public static bool SetParams(DecodeParam[] paramArray)
		{
			return DecodeWrapApi.Unmanaged_SetParams(paramArray, paramArray.Length);
		}

		/// <summary>
		/// On 32-bit CE, ToInt64 sign-extends, so a returned value with the high bit set, such as
		/// 0xA00F0001, comes back as a negative long.
		/// </summary>
		public static long TestParams(DecodeParam[] paramArray)
		{
			return DecodeWrapApi.Unmanaged_DecodeTestParams(paramArray, paramArray.Length).ToInt64();
		}

		public static bool GetParamLimits(DecodeParamLimit[] paramArray)
		{
			return DecodeWrapApi.Unmanaged_GetParamLimits(paramArray, paramArray.Length);
		}

		public static bool GetWedge(DecodeInputType inputType)
		{
			return DecodeWrapApi.Unmanaged_DecodeGetWedge((int)inputType);
		}

		public static bool SetWedge(DecodeInputType inputType, bool enable)
		{
			// Device must be re-enumerated for changes to take affect
			return DecodeWrapApi.Unmanaged_DecodeSetWedge((int)inputType, enable);
		}

		public static bool PlayGoodReadBeep(DecodeGoodReadBeepType beepType)
		{
			return DecodeWrapApi.Unmanaged_DecodeGoodRead((uint)beepType);
		}

		/// <summary>
		/// Fixed at nine slots, where slot i corresponds to device "DCD{i+1}:". Returns null when
		/// the DLL reports failure.
		/// </summary>
		public static DecodeDeviceCap[] EnumDevices() 
		{
			int [] decodeDevCaps = new int[9];
			DecodeDeviceCap[] decodeCaps = null;
			if (DecodeWrapApi.Unmanaged_DecodeEnumDevices(decodeDevCaps))
			{
				decodeCaps = new DecodeDeviceCap[9];
				for (int i=0; i < decodeDevCaps.Length; i++)
				{
					decodeCaps[i] = (DecodeDeviceCap)decodeDevCaps[i];
				}
			}
			return decodeCaps;
		}
	}
}
