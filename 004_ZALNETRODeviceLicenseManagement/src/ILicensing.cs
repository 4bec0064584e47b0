using System;
using System.Threading.Tasks;
using ZALNETRO.DeviceLicenseManagement.Utils;
using ZALNETRO.Infrastructure.Data;

namespace ZALNETRO.DeviceLicenseManagement
{
    /// <summary>
    /// Defines a contract for any device license management implementation.
    /// </summary>
    public interface ILicensing
    {
        /// <summary>
        /// See <see cref="LicenseUpdated"/>.
        /// </summary>
        event EventHandler<LicenseDataEventArgs> LicenseUpdated;

        /// <summary>
        /// Checks the license.
        /// </summary>
        /// <returns>A structure with all the license data.</returns>
        Task<LicenseData> CheckLicenseAsync();

        /// <summary>
        /// Determines if the license is expired.
        /// </summary>
        /// <returns><c>True</c> when expired else <c>False</c>.</returns>
        Task<bool> IsLicenseExpiredAsync();

        /// <summary>
        /// Gets the number of available slots for the given license.
        /// </summary>
        /// <returns>Nullable number of slots.</returns>
        Task<int?> GetSlotAvailableNumberAsync();

        /// <summary>
        /// Activates the license.
        /// </summary>
        /// <param name="activationCode">Provided activation code.</param>
        /// <returns>A structure with all the license data.</returns>
        Task<LicenseData> ActivateAsync(string activationCode);

        /// <summary>
        /// Registers a device as part of LicenseSlots.
        /// </summary>
        /// <param name="serialnumber">The serial number of the device.</param>
        Task<bool> RegisterDeviceAsync(string serialnumber);

        /// <summary>
        /// Check if devices has been registered in the system.
        /// </summary>
        /// <param name="serialnumber">The serial number of the device.</param>
        /// <returns><c>True</c> if registered else <c>False</c>.</returns>
        Task<bool> IsDeviceRegisteredAsync(string serialnumber);
    }
}
