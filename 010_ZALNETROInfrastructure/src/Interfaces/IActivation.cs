using ZALNETRO.Infrastructure.Data;

namespace ZALNETRO.Infrastructure.Interfaces
{
    /// <summary>
    /// Licence activation and check of one product.
    /// </summary>
    public interface IActivation
    {
        LicenseData LicenseData { get; set; }

        /// <summary>Sets where the licence record lives and the machine id it is bound to.</summary>
        void Init(string licenseLocationInRegistry, string machineDistinctId);

        LicenseData CheckLicense();

        bool IsLicenseExpired();

        int? GetSlotAvailableNumber();

        LicenseData ActivateSoftware(string activationCode);

        bool RegisterDevice(string serialnumber);

        bool IsDeviceRegistered(string serialnumber);
    }
}
