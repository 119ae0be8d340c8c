using System;
using System.Threading;
using System.Windows.Forms;

namespace Velrara.API
{
	public delegate void DecodeScanned(object sender, DecodeEventArgs e);

	/// <summary>
	/// Each instance owns one background thread that waits on a native event registered with the
	/// decoder. Both constructors start listening at once.
	/// </summary>
	public class DecodeEvent : IDisposable
	{
		#region Events

		private DecodeScanned ScannedStorage;

		public event DecodeScanned Scanned
		{
			// A handler is accepted only while none is attached, and a second add throws
			// DecodeException. Removing the current handler allows a new one.
			add
			{
				if (ScannedStorage == null)
				{
					ScannedStorage += value;
				}
				else
				{
					if (ScannedStorage.GetInvocationList().Length == 0)
					{
						ScannedStorage += value;
					}
					else
					{
						// Hook only once to this event
						throw new DecodeException("Only one method can be associated with the Scanned event.");
					}
				}
			}
			remove
			{
				ScannedStorage -= value;
			}
		}

		#endregion Events

		#region Properties

		public bool IsListening
		{
			get { return bWait; }
		}

		#endregion Properties
	
		#region Members

		private IntPtr hEvent = IntPtr.Zero;
		private DecodeHandle hFile;
		private DecodeRequest requestType;
		private int requestID;
		private bool bWait;

		private Thread dcdThread;
		private ThreadStart dcdThreadStart;

		private Control ctlInvoker;
		private DecodeEventArgs dcdEventArgs;

		#endregion Members

		#region Constructors

		// For WinCE, the object receiving the events must be a control that has been
		// instantiated (surfaced) in a form. If not, WinCE will throw an invoke error
		// when the Invoke method is called on the control.
		// Consider using a WinCEMessageWindow object instead. This allows the event to be
		//  received in a thread as opposed to a control.
		public DecodeEvent(DecodeHandle hDcd, DecodeRequest reqType)
		{
			hFile = hDcd;
			requestType = reqType;
			dcdThreadStart = new ThreadStart(WaitForScan);
			dcdThread = new Thread(dcdThreadStart);
			StartScanListener();
		}

		public DecodeEvent(DecodeHandle hDcd, DecodeRequest reqType, Control ctlInvoker)
		{
			hFile = hDcd;
			requestType = reqType;
			dcdThreadStart = new ThreadStart(WaitForScan);
			dcdThread = new Thread(dcdThreadStart);
			this.ctlInvoker = ctlInvoker;
			StartScanListener();
		}

		#endregion Constructors
	
		#region Event Raise methods

		protected virtual void OnScanned(DecodeEventArgs e)
		{
			if (ScannedStorage != null)
			{
				ScannedStorage(this, e);
			}
		}

		#endregion Event Raise methods

		#region DecodeEvent Members

		public bool StartScanListener()
		{
			if (!bWait)
			{
				// A thread runs once: after a stop, or after a one-time request, the old thread is
				// left to finish and a new one listens.
				if (dcdThread.ThreadState != ThreadState.Unstarted)
				{
					dcdThread.Join();
					dcdThread = new Thread(dcdThreadStart);
				}
				bWait=true;
				dcdThread.Start();
			}
			return bWait;
		}

		/// <summary>
		/// The flag is cleared before the event is signalled, so the woken thread sees false and
		/// leaves its loop without raising Scanned.
		/// </summary>
		public bool StopScanListener()
		{
			if (bWait)
			{
				bWait = false;
				// Unlock the event wait
				WinCEApi.SetEvent(hEvent);
			}
			return bWait;
		}

		private void WaitForScan()
		{
			// Auto-reset and initially unsignalled, so each signal releases exactly one wait.
			hEvent = WinCEApi.Win32_CreateEvent(IntPtr.Zero, false, false, null);
			requestID = DecodeWrapApi.Unmanaged_DecodePostRequestEvent(hFile.Handle, (int)requestType, hEvent);
			// The loop runs only if the event was created and the decoder accepted the request; -1
			// means the post failed.
			if (hEvent != IntPtr.Zero && requestID != -1)
			{
				while (bWait == true)
				{
					if (WinCEApi.Win32_WaitForSingleObject(hEvent, WinCEApi.INFINITE) == WinCEApi.WAIT_OBJECT_0)
					{
						// Checked again because StopScanListener and Dispose also signal this
						// event to wake the thread.
						if (bWait == true)
						{
							// Kept in a field because InvokeScan has the EventHandler signature
							// and cannot take it as an argument.
							dcdEventArgs = new DecodeEventArgs(requestID);
							
							if (ctlInvoker == null) // Use the event method directly
							{
								OnScanned(dcdEventArgs);
							}
							else // Raise the event in the thread overriden by the control
							{
								// Invoke blocks until the handler has run on the control's thread,
								// so the next wait starts only after the handler returns.
								ctlInvoker.Invoke(new EventHandler(InvokeScan));
							}
							
							// Without PostRecurring the request fires once, so the loop ends after
							// the first scan.
							if ((requestType & DecodeRequest.PostRecurring) != DecodeRequest.PostRecurring)
							{
								WinCEApi.ResetEvent(hEvent);
								bWait = false;
							}
						}
					}
					else // Producing unknown events so exit
					{
						// Any wait result other than WAIT_OBJECT_0 ends the loop.
						bWait = false;
					}
				}
				// Required since the .NET lasterror is not returned for the event thru the dcd.dll wrapper
				// Cleanup when changing state or set bWait to 0 to escape loop
				DecodeWrapApi.Unmanaged_DecodeFlushData(hFile.Handle);
				DecodeWrapApi.Unmanaged_DecodeCancelRequest(hFile.Handle, requestID);
				WinCEApi.Win32_CloseHandle(hEvent);
				hEvent = IntPtr.Zero;
			}
			else
			{
				// The request was refused: the event is closed and the listener reports stopped.
				if (hEvent != IntPtr.Zero)
					WinCEApi.Win32_CloseHandle(hEvent);
				hEvent = IntPtr.Zero;
				bWait = false;
			}
		}

		private void InvokeScan(object sender, System.EventArgs e)
		{
			OnScanned(dcdEventArgs);
		}

		#endregion DecodeEvent Members

		#region IDisposable

		// Disposes of resources as deterministic or non-deterministic operation
		public void Dispose()
		{
			// For deterministic disposal of resources.
			Dispose(true);
			// For non-deterministic disposal of resources.
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{		
			// A nonzero hEvent means the listener still holds a live request. The listener is
			// stopped, and its thread flushes, cancels and closes the request as it leaves.
			if (hEvent != IntPtr.Zero)
			{
				StopScanListener();
				dcdThread.Join();
			}
		}

		// Destructor.
		~DecodeEvent()
		{
			Dispose(false);
		}
		#endregion IDisposable
	}
}
