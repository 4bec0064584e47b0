using System;

namespace ZALNETRO.DeviceLicenseManagement.Exceptions
{
    /// <summary>
    /// Custom exception for any error related with the license of the product
    /// </summary>
    public class LicenseException : Exception
    {
        /// <summary>
        /// Carries a message only; thrown when the server rejects an activation code.
        /// </summary>
        public LicenseException(string message) : base(message)
        {
        }
    }
}
