/*
 * Exception raised by the decode wrappers, for example when a device handle cannot be opened or a
 * second Scanned handler is added.
 */
using System;

namespace Velrara.API
{
	/// <summary>
	/// Managed representation of decode exception
	/// </summary>
	public sealed class DecodeException: ApplicationException
	{
		#region constructors
		public DecodeException() : base("A decoder exception has occured.", null) {}

		public DecodeException(string message)
			: base(message, null)
		{
		}
		
		public DecodeException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
		#endregion
	}
}
