using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using ZALNETRO.Enums.RecoveryLibWrapper;

namespace ZALNETRO.AppleDevice.Device
{
    /// <summary>
    /// The iPhone behind a UDID (over libimobiledevice) and the iTunes backups taken from it.
    /// Device calls throw the exceptions of ZALNETRO.AppleDevice.Exceptions.
    /// </summary>
    public interface IAppleDeviceManager
    {
        event EventHandler<DecryptDeviceProcessProgressUpdatedEventArgs> DecryptDeviceProcessProgressUpdated;
        event EventHandler<DownloadDeviceBackupProgressUpdatedEventArgs> DownloadBackupProcessProgressUpdated;
        event EventHandler<DownloadSyncedMediaProgressUpdatedEventArgs> DownloadSyncedPicturesProgressUpdated;
        /// <summary>The device ended the backup early; the files received so far make the backup.</summary>
        event EventHandler<CancelDownloadBackupEventArgs> CancelDownloadBackup;

        /// <summary>Item1 false when the name could not be read.</summary>
        Task<Tuple<bool, string>> TryGetRealDeviceNameAsync(string udid);
        /// <summary>Whether this computer holds a pair record for the device.</summary>
        Task<bool> IsTrustedAsync(string udid);
        Task<DateTime> GetLockDownFileLastModifiedDate(string udid);
        /// <summary>False while the device still shows the trust dialog.</summary>
        Task<bool> TryPassConsentScreenAsync(string udid);
        Task<string> GetOSDeviceVersion(string udid);
        Task<bool> QueryIphoneBackupEncryptedAsync(string udid);
        Task<bool> QueryIphoneBackupEncryptedAsync(DirectoryInfo backup);
        /// <summary>Checks the device's backup password.</summary>
        Task<bool> ValidateDevicePasscodeAsync(string udid, string pass);
        Task<bool> ValidateItunesPasscodeAsync(DirectoryInfo backup, string pass, CancellationToken token);
        /// <summary>Backs the device up into backupPath; returns the number of files received.</summary>
        Task<long> DownloadBackupAsync(string udid, string osVersion, bool incremental, string backupPath, string incrementalFolder, CancellationToken token, bool syncedMedia);
        /// <summary>Decrypts into a new folder, the files of scanType only unless allFiles.</summary>
        Task<DirectoryInfo> DecryptIphoneBackupAsync(DirectoryInfo backup, string pass, ScanType scanType, string osVersion, CancellationToken token, bool allFiles);
        Task DeleteBackupDataAsync(DirectoryInfo backup, bool forceDelete);
        /// <summary>Device name to UDID of the backups kept for incremental backup.</summary>
        Task<IDictionary<string, string>> GetDevicesUsedForIncrementalBackup();
        /// <summary>DateTime.MinValue when there is none.</summary>
        Task<DateTime> GetLastAvailableIncrementalBackupDate();
    }

    public class DecryptDeviceProcessProgressUpdatedEventArgs : EventArgs
    {
        public DecryptDeviceProcessProgressUpdatedEventArgs(double progress) { Progress = progress; }
        public double Progress { get; }
    }

    public class DownloadDeviceBackupProgressUpdatedEventArgs : EventArgs
    {
        public DownloadDeviceBackupProgressUpdatedEventArgs(double progress) { Progress = progress; }
        public double Progress { get; }
    }

    public class DownloadSyncedMediaProgressUpdatedEventArgs : EventArgs
    {
        /// <summary>The synced-media phase starts.</summary>
        public bool Init { get; }
        public double Progress { get; }
    }

    public class CancelDownloadBackupEventArgs : EventArgs
    {
        public CancelDownloadBackupEventArgs(long filesDLFromBackupCount) { FilesDLFromBackupCount = filesDLFromBackupCount; }
        public long FilesDLFromBackupCount { get; }
    }
}
