// Stand-in for Microsoft.WindowsCE.Forms (the .NET Compact Framework's MessageWindow), which does
// not exist on the desktop. Hwnd is a native callback pointer: the device stand-in (libdecodeApi.so)
// calls it with a message number, and the call is handed to WndProc as a Message.
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Microsoft.WindowsCE.Forms
{
	public class MessageWindow
	{
		private delegate void MessageCallback(uint msg, IntPtr wParam, IntPtr lParam);

		private readonly MessageCallback callback;

		public MessageWindow()
		{
			callback = Deliver;
			Hwnd = Marshal.GetFunctionPointerForDelegate(callback);
		}

		public IntPtr Hwnd { get; private set; }

		private void Deliver(uint msg, IntPtr wParam, IntPtr lParam)
		{
			Message m = Message.Create(Hwnd, (int)msg, wParam, lParam);
			WndProc(ref m);
		}

		protected virtual void WndProc(ref Message m)
		{
		}
	}
}
