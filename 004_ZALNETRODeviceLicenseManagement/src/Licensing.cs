using System;
using System.Threading.Tasks;
using ZALNETRO.Infrastructure.Data;
using ZALNETRO.Infrastructure.Interfaces;
using ZALNETRO.DeviceLicenseManagement.Utils;

namespace ZALNETRO.DeviceLicenseManagement
{
    /// <summary>
    /// Async wrapper over IActivation. Each call runs the synchronous activation method on a
    /// thread-pool task. Exceptions such as WebException or LicenseException appear when the task
    /// is awaited, not when the method is called.
    /// </summary>
    public class Licensing : ILicensing
    {
        #region Private readonly fields
        
        private readonly IActivation _activation;
        
        #endregion

        #region Events

        /// <summary>
        /// Raised only after a successful activation. It runs on the activation task's worker
        /// thread, not on the caller's thread.
        /// </summary>
        public event EventHandler<LicenseDataEventArgs> LicenseUpdated;

        #endregion
        
        #region Public methods
        
        public Licensing(IActivation activation)
        {
            _activation = activation;
        }

        /// <summary>
        /// Check the license stored on the machine. If no valid license is found, license data without a license mode is returned.
        /// </summary>
        /// <returns>License data</returns>
        public Task<LicenseData> CheckLicenseAsync()
        {
            return Task.Factory.StartNew(() =>
            {
                return _activation.CheckLicense();
            });
        }

        /// <summary>
        /// Check if the license has expired.
        /// </summary>
        /// <returns>Returns true if the license is expired.</returns>
        public Task<bool> IsLicenseExpiredAsync()
        {
            return Task.Factory.StartNew(() =>
            {
                return _activation.IsLicenseExpired();
            });
        }

        /// <summary>
        /// Null when no readable license record is stored on the machine.
        /// </summary>
        public Task<int?> GetSlotAvailableNumberAsync()
        {
            return Task.Factory.StartNew(() =>
            {
                return _activation.GetSlotAvailableNumber();
            });
        }

        /// <summary>
        /// Activates a purchased license.
        /// </summary>
        /// <param name="activationCode">Activation code to activate</param>
        /// <returns>Activated LicenseData</returns>
        public Task<LicenseData> ActivateAsync(string activationCode)
        {
            return Task.Factory.StartNew(() =>
            {
                // If activation throws, the task faults and LicenseUpdated is not raised.
                var ret = _activation.ActivateSoftware(activationCode);

                // Notify subscribers
                LicenseUpdated?.Invoke(this, new LicenseDataEventArgs(ret));

                return ret;
            });
        }

        /// <summary>
        /// Register a device and identify it with a value
        /// </summary>
        /// <param name="serialnumber">Registration ID for the device.</param>
        /// <returns>true if the registration succeeded.</returns>
        public Task<bool> RegisterDeviceAsync(string serialnumber)
        {
            // The result is true without any register request when the device is already
            // registered.
            return Task.Factory.StartNew(() =>
            {
                return _activation.RegisterDevice(serialnumber);
            });
        }

        /// <summary>
        /// Check if a device is regsitered with an ID
        /// </summary>
        /// <param name="serialnumber">Registration ID for the device</param>
        /// <returns>true if the device is registered</returns>
        public Task<bool> IsDeviceRegisteredAsync(string serialnumber)
        {
            return Task.Factory.StartNew(() =>
            {
                return _activation.IsDeviceRegistered(serialnumber);
            });
        }
        #endregion
    }
    
}
