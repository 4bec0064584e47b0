/*
 * Carries the LicenseData that Licensing.ActivateAsync passes to LicenseUpdated subscribers.
 */
using System;
using ZALNETRO.Infrastructure.Data;

namespace ZALNETRO.DeviceLicenseManagement.Utils
{
    public class LicenseDataEventArgs : EventArgs
    {
        public LicenseData LicenseData { get; set; }

        public LicenseDataEventArgs(LicenseData data)
        {
            LicenseData = data;
        }
    }
}
