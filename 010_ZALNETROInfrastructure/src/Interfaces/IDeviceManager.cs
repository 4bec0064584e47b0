using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace ZALNETRO.Infrastructure.Interfaces
{
    /// <summary>
    /// Every backup member takes a device UDID or a backup folder and returns or works on a
    /// DirectoryInfo, so a downloaded backup can be passed straight to CopyBackupData or
    /// DeleteBackupData. The IProgress&lt;decimal&gt; parameters bind to the IProgress declared in
    /// this namespace, not System.IProgress, because a type in the enclosing namespace wins over
    /// one brought in by a using directive. Callers must therefore pass an implementation of this
    /// interface; a System.Progress&lt;decimal&gt; will not compile here.
    /// </summary>
    public interface IDeviceManager
    {
        /// <summary>
        /// Gets the name of the real device.
        /// </summary>
        /// <param name="deviceUdid">The device UDID.</param>
        /// <param name="deviceName">Name of the device.</param>
        bool TryGetRealDeviceName(string deviceUdid, out string deviceName);

        /// <summary>
        /// Tries to pass device consent screen.
        /// </summary>
        /// <param name="deviceUdid">The device UDID.</param>
        /// <param name="errorMessage">The error message.</param>
        bool TryPassConsentScreen(string deviceUdid, out string errorMessage);

        /// <summary>
        /// Deletes the backup data.
        /// </summary>
        /// <param name="backupLocation">The backup location.</param>
        /// <param name="forceDelete">if set to <c>true</c> [force delete].</param>
        void DeleteBackupData(DirectoryInfo backupLocation, bool forceDelete = false);

        /// <summary>
        /// Downloads the backup.
        /// </summary>
        /// <param name="deviceUdid">The device unique identifier.</param>
        Task<DirectoryInfo> DownloadBackup(string deviceUdid, CancellationToken cancellationToken, IProgress<decimal> progress);

        /// <summary>
        /// Copies the backup data.
        /// </summary>
        /// <param name="backupLocation">The backup location.</param>
        Task<DirectoryInfo> CopyBackupData(DirectoryInfo backupLocation, CancellationToken cancellationToken,
                                           IProgress<decimal> progress);

        /// <summary>
        /// Validates the device passcode.
        /// </summary>
        /// <param name="deviceUdid">The device UDID.</param>
        /// <param name="passcode">The passcode.</param>
        bool ValidateDevicePasscode(string deviceUdid, string passcode);

        /// <summary>
        /// Determines whether the specified device has root.
        /// </summary>
        /// <param name="deviceUdid">The device unique identifier.</param>
        /// <returns>
        ///   <c>true</c> if the specified device has root; otherwise, <c>false</c>.
        /// </returns>
        bool HasRoot(string deviceUdid);
    }
}
