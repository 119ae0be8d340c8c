/*
 * Carries the request ID of a completed decode request to Scanned event handlers.
 */
using System;

namespace Velrara.API
{
	public sealed class DecodeEventArgs : System.EventArgs
	{
		private int requestID;

		public DecodeEventArgs(int reqID)
		{
			this.requestID = reqID;
		}

		public int RequestID
		{
			get { return this.requestID; }
		}
	}
}
