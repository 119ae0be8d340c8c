using System;
using Velrara.API;

// Opens the barcode device, listens with DecodeEvent and prints each scan with its code id
// until standard input ends.
class Program
{
	static void Main()
	{
		using (DecodeHandle decoder = new DecodeHandle(DecodeDeviceCap.Exists | DecodeDeviceCap.Barcode))
		using (DecodeEvent listener = new DecodeEvent(decoder, DecodeRequest.PostRecurring))
		{
			listener.Scanned += delegate (object sender, DecodeEventArgs e)
			{
				CodeId codeId = CodeId.NoData;
				string text = decoder.ReadString(e.RequestID, ref codeId);
				Console.WriteLine(codeId + ": " + text);
			};
			Console.WriteLine("Listening on " + decoder.GetFriendlyName());
			Console.In.ReadToEnd();
			listener.StopScanListener();
		}
	}
}
