using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using Velrara.API;
using Xunit;

namespace Pal.Tests
{
	[Collection("Device")]
	public class VelraraApiTests
	{
		public VelraraApiTests()
		{
			// Scans go through this file. Without it every scanning test would hang instead of
			// failing here.
			Assert.True(File.Exists(DeviceStandIn.ScanFile));
		}

		[Fact]
		public void ParametersAreCheckedAgainstTheirLimits()
		{
			Assert.True(Decode.SetParam(20, 200));
			Assert.Equal(200, Decode.GetParam(20));
			// A value outside the index's limits is refused.
			Assert.False(Decode.SetParam(3, 2));

			DecodeParam[] pair = { new DecodeParam { index = 1, val = 1 }, new DecodeParam { index = 21, val = 7 } };
			Assert.True(Decode.SetParams(pair));
			// GetParams fills val in place, in the order given, whatever order they were set in.
			DecodeParam[] read = { new DecodeParam { index = 21 }, new DecodeParam { index = 1 } };
			Assert.True(Decode.GetParams(read));
			Assert.Equal(7, read[0].val);
			Assert.Equal(1, read[1].val);

			Assert.Equal(0, Decode.TestParams(pair));
			// TestParams returns 0 when all values pass. Otherwise it returns an error code that
			// is negative as an int, and the uint cast keeps its bits for the enum.
			Assert.Equal(DecodeErrorCode.ParamIndex, (DecodeErrorCode)(uint)Decode.TestParams(new[] { new DecodeParam { index = 99 } }));
			Assert.Equal(DecodeErrorCode.ParamMin, (DecodeErrorCode)(uint)Decode.TestParams(new[] { new DecodeParam { index = 2, val = -1 } }));
			Assert.Equal(DecodeErrorCode.ParamMax, (DecodeErrorCode)(uint)Decode.TestParams(new[] { new DecodeParam { index = 2, val = 5 } }));
			Assert.True(Decode.TestParams(new[] { new DecodeParam { index = 99 } }) < 0);

			DecodeParam[] refused = { new DecodeParam { index = 22, val = 9 }, new DecodeParam { index = 4, val = 3 } };
			// SetParams applies nothing when one value fails: index 22 stays off 9 because index 4
			// was refused.
			Assert.False(Decode.SetParams(refused));
			Assert.NotEqual(9, Decode.GetParam(22));

			DecodeParamLimit[] limits = { new DecodeParamLimit { index = 0 }, new DecodeParamLimit { index = 30 } };
			Assert.True(Decode.GetParamLimits(limits));
			Assert.Equal(1, limits[0].max);
			// Limits come back per index, e.g. index 0 allows at most 1 and index 30 at most 255.
			Assert.Equal(255, limits[1].max);
		}

		[Fact]
		public void WedgeDevicesAndBeep()
		{
			Assert.True(Decode.SetWedge(DecodeInputType.Msr, true));
			Assert.True(Decode.GetWedge(DecodeInputType.Msr));
			Assert.False(Decode.GetWedge(DecodeInputType.Rfid));
			Assert.True(Decode.SetWedge(DecodeInputType.Msr, false));
			Assert.False(Decode.GetWedge(DecodeInputType.Msr));
			// None is not a device, so it cannot be wedged.
			Assert.False(Decode.SetWedge(DecodeInputType.None, true));

			DecodeDeviceCap[] devices = Decode.EnumDevices();
			// There are always nine slots; slots with no device hold 0.
			Assert.Equal(9, devices.Length);
			Assert.Equal(DecodeDeviceCap.Exists | DecodeDeviceCap.Barcode, devices[0]);
			Assert.Equal(DecodeDeviceCap.Exists | DecodeDeviceCap.Msr, devices[1]);
			Assert.Equal((DecodeDeviceCap)0, devices[2]);
			Assert.True(Decode.PlayGoodReadBeep(DecodeGoodReadBeepType.TagWriteFailed));
		}

		[Fact]
		public void HandlesOpenByNumberAndByCapability()
		{
			using (DecodeHandle first = new DecodeHandle(1))
			{
				Assert.Equal(DecodeDeviceCap.Exists | DecodeDeviceCap.Barcode, first.GetDeviceCaps());
				Assert.Equal("DCD1: Barcode Decoder", first.GetFriendlyName());
			}
			using (DecodeHandle msr = new DecodeHandle(DecodeDeviceCap.Msr))
			{
				Assert.Equal("DCD2: Magnetic Stripe Reader", msr.GetFriendlyName());
				// A handle opened for the MSR refuses a barcode trigger.
				Assert.False(msr.SoftTrigger(DecodeInputType.Barcode, 10));
				Assert.True(msr.SoftTrigger(DecodeInputType.Msr, 0));
				// While a soft trigger runs, parameter tests report ParamTrigBusy.
				Assert.Equal(DecodeErrorCode.ParamTrigBusy, (DecodeErrorCode)(uint)Decode.TestParams(new[] { new DecodeParam { index = 1 } }));
				Assert.True(msr.SoftTriggerStop());
				// The MSR accepts a timeout of 0 but refuses 256.
				Assert.False(msr.SoftTrigger(DecodeInputType.Msr, 256));
			}
			// Device 5 does not exist, so the constructor throws instead of returning a dead
			// handle.
			Assert.Equal("Unable to open a handle to the decoding device.", Assert.Throws<DecodeException>(() => new DecodeHandle(5)).Message);
			Assert.Throws<DecodeException>(() => new DecodeHandle(DecodeDeviceCap.Rfid));
		}

		[Fact]
		public void PostRequestWaitReadsTheQueuedScanWithItsCodeId()
		{
			using (DecodeHandle decoder = new DecodeHandle(1))
			{
				decoder.FlushData();
				// Reading a request that holds nothing gives an empty string, not an exception.
				Assert.Equal(string.Empty, decoder.ReadString(1));
				DeviceStandIn.Scan("96385074");
				int request = decoder.PostRequestWait(0);
				Assert.True(request > 0);
				Assert.Equal(CodeId.EAN8, decoder.GetCodeId(request));
				CodeId codeId = CodeId.NoData;
				Assert.Equal("96385074", decoder.ReadString(request, ref codeId));
				Assert.Equal(CodeId.EAN8, codeId);
				DeviceStandIn.Scan("X1");
				// The test waits until the second scan is queued, so FlushData has data to drop.
				DeviceStandIn.WaitFor(() => decoder.GetCodeId(request) != CodeId.NoData);
				Assert.True(decoder.FlushData());
				Assert.Equal(string.Empty, decoder.ReadString(request));
			}
		}

		class Window : MessageWindow
		{
			public List<int> Messages = new List<int>();
			protected override void WndProc(ref Message m)
			{
				Messages.Add(m.Msg);
			}
		}

		[Fact]
		public void PostRequestMsgCallsTheMessageWindowOncePerRequest()
		{
			using (DecodeHandle decoder = new DecodeHandle(1))
			{
				Window window = new Window();
				int request = decoder.PostRequestMsg(0, window, 0x8001);
				Assert.True(request > 0);
				DeviceStandIn.Scan("MSG-1");
				Assert.True(DeviceStandIn.WaitFor(() => window.Messages.Count == 1));
				Assert.Equal(0x8001, window.Messages[0]);
				Assert.Equal("MSG-1", decoder.ReadString(request));
				// A request that has already completed cannot be cancelled. The recurring request
				// below can be, and after that no message is posted.
				Assert.False(decoder.CancelRequest(request));
				int recurring = decoder.PostRequestMsg(DecodeRequest.PostRecurring, window, 0x8002);
				Assert.True(decoder.CancelRequest(recurring));
				DeviceStandIn.Scan("MSG-2");
				System.Threading.Thread.Sleep(300);
				Assert.Single(window.Messages);
				decoder.FlushData();
			}
		}

		[Fact]
		public void DecodeEventRaisesScannedPerScanUntilStopped()
		{
			using (DecodeHandle decoder = new DecodeHandle(1))
			{
				decoder.FlushData();
				List<string> reads = new List<string>();
				DecodeEvent listener = new DecodeEvent(decoder, DecodeRequest.PostRecurring);
				listener.Scanned += (s, e) => reads.Add(decoder.ReadString(e.RequestID));
				// Only one Scanned handler is allowed. A second subscription throws.
				Assert.Throws<DecodeException>(() => listener.Scanned += (s, e) => { });
				Assert.True(DeviceStandIn.WaitFor(() => listener.IsListening));
				// The listener needs a moment after IsListening turns true, or the first scan can
				// be missed.
				System.Threading.Thread.Sleep(200);
				DeviceStandIn.Scan("A1");
				Assert.True(DeviceStandIn.WaitFor(() => reads.Count == 1));
				DeviceStandIn.Scan("A2");
				Assert.True(DeviceStandIn.WaitFor(() => reads.Count == 2));
				Assert.Equal(new[] { "A1", "A2" }, reads);
				Assert.False(listener.StopScanListener());
				Assert.True(listener.StartScanListener());   // listens again after a stop
				System.Threading.Thread.Sleep(200);
				DeviceStandIn.Scan("A3");
				Assert.True(DeviceStandIn.WaitFor(() => reads.Count == 3));
				listener.Dispose();
				Assert.False(listener.IsListening);
				DeviceStandIn.Scan("A4");
				System.Threading.Thread.Sleep(300);
				Assert.Equal(3, reads.Count);

				int once = 0;
				// Request flags of 0 mean one scan only: the listener stops itself after the first
				// read.
				DecodeEvent single = new DecodeEvent(decoder, 0);
				single.Scanned += (s, e) => once++;
				System.Threading.Thread.Sleep(200);
				DeviceStandIn.Scan("B1");
				Assert.True(DeviceStandIn.WaitFor(() => !single.IsListening));
				DeviceStandIn.Scan("B2");
				System.Threading.Thread.Sleep(300);
				Assert.Equal(1, once);
				single.Dispose();
				decoder.FlushData();
			}
		}
	}
}
