using System;

namespace ZALNETRO.Infrastructure.Data
{
    /// <summary>
    /// Result of a licence check or activation.
    /// </summary>
    public struct LicenseData
    {
        /// <summary>
        /// Mode only: not lifetime, no expiry, zero activations left and a zero limit.
        /// </summary>
        public LicenseData(LicenseMode mode) : this(mode, false, null, 0, 0) { }

        /// <summary>
        /// Always not lifetime.
        /// </summary>
        public LicenseData(LicenseMode mode, DateTime? expires, int activationsLeft, int licenseLimit)
            : this(mode, false, expires, activationsLeft, licenseLimit) { }

        public LicenseData(LicenseMode mode, bool isLifetime, DateTime? expires, int activationsLeft, int licenseLimit)
        {
            Mode = mode;
            IsLifetime = isLifetime;
            Expires = expires;
            Activations = activationsLeft;
            MaxActivations = licenseLimit;
        }

        /// <summary>
        /// default(LicenseData) has Mode None, because None is 0.
        /// </summary>
        public LicenseMode Mode { get; }

        public bool IsLifetime { get; }

        public DateTime? Expires { get; }

        /// <summary>Activations left.</summary>
        public int Activations { get; }

        /// <summary>Licence activation limit.</summary>
        public int MaxActivations { get; }
    }
}
