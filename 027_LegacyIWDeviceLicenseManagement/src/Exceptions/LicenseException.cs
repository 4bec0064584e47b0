/*
 * Exception with only a message, thrown when no product accepts an activation code.
 */
using System;

namespace Legacy.IW.DeviceLicenseManagement.Exceptions
{
	public class LicenseException : Exception
	{
		public LicenseException(string message)
			: base(message)
		{
		}
	}
}
