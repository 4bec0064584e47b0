namespace ZALNETRO.WcfClient.Contracts
{
    using ZALNETRO.WcfClient.RecoveryDataServiceReference;
    using System.Threading.Tasks;

    /// <summary>
    /// Defines license action methods
    /// </summary>
    public interface ILicensingService
    {
        /// <summary>
        /// Checks if license has been expired
        /// </summary>
        /// <returns>Returns true if it has expired and false otherwise</returns>
        /// <exception cref="System.ServiceModel.FaultException{LicenseFault}">Error handling license</exception>
        Task<bool> IsLicenseExpiredAsync();
        
        /// <summary>
        /// Gets slot number available 
        /// </summary>
        /// <returns>Returns slot number or -1 if it is unlimited or null if there's error</returns>
        /// <exception cref="System.ServiceModel.FaultException{LicenseFault}">Error handling license</exception>
        Task<int?> GetSlotAvailableNumberAsync();
        
        /// <summary>
        /// Checks license
        /// </summary>
        /// <returns>Returns license data</returns>
        /// <exception cref="System.ServiceModel.FaultException{LicenseFault}">Error handling license</exception>
        Task<LicenseData> CheckLicenseAsync();

        /// <summary>
        /// Activates license
        /// </summary>
        /// <param name="activationCode">License activation code</param>
        /// <returns>Returns license data</returns>
        /// <exception cref="System.ServiceModel.FaultException{LicenseFault}">Error handling license</exception>
        Task<LicenseData> ActivateAsync(string activationCode);

        /// <summary>
        /// Clears license information
        /// </summary>
        /// <exception cref="System.ServiceModel.FaultException{LicenseFault}">Error handling license</exception>
        Task ClearLicenseInfoAsync();

        /// <summary>
        /// Registers device in license
        /// </summary>
        /// <param name="serialNumber">Device Serial Number</param>
        /// <returns>Returns true if it has been successfully registered and false otherwise</returns>
        /// <exception cref="System.ServiceModel.FaultException{LicenseFault}">Error handling license</exception>
        Task<bool> RegisterDeviceAsync(string serialNumber);

        /// <summary>
        /// Checks if device has already been registered
        /// </summary>
        /// <param name="serialnumber">Device Serial Number</param>
        /// <returns>Returns true if it has been already registered and false otherwise</returns>
        /// <exception cref="System.ServiceModel.FaultException{LicenseFault}">Error handling license</exception>
        Task<bool> IsDeviceRegisteredAsync(string serialnumber);
    }
}
