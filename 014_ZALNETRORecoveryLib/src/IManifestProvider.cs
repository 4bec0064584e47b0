/*
 * Defines how scan descriptions are stored and found. It covers writing and reading manifests for
 * scan folders, listing and deleting saved scans, and tracking app backup and cloud backup
 * manifests together with their sizes. Scans are grouped by device type and backup source, and
 * saved scans are addressed by Guid.
 */
using ZALNETRO.Enums;
using ZALNETRO.RecoveryLib.Data;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace ZALNETRO.RecoveryLib
{
    /// <summary>
    /// IManifestProvider
    /// </summary>
    public interface IManifestProvider
    {
        void Init(DirectoryInfo userFolder, string projectName);

        /// <summary>
        /// These two overloads differ in where the manifest goes: into a scan folder or to an
        /// explicit file path. calculationSize defaults to false.
        /// </summary>
        void WriteManifest(DirectoryInfo scanLocation, DirectoryInfo backupLocation, DeviceType deviceType, BackupSource backupSource, bool calculationSize = false);

        void WriteManifest(FileInfo manifestLocation, DirectoryInfo backupLocation, DeviceType deviceType, BackupSource backupSource, bool calculationSize = false);

        /// <summary>
        /// Writes an existing ScanDescription instead of building one from a backup location.
        /// </summary>
        void WriteManifest(DirectoryInfo scanLocation, ScanDescription manifest);

        ScanDescription ReadManifest(DirectoryInfo manifestLocation);

        ScanDescription ReadManifest(FileInfo manifestPath);

        Task<List<ScanDescription>> ListSavedScansAsync(DeviceType deviceType, BackupSource backupSource);

        /// <summary>
        /// A yes/no check for the same device type and backup source filter that
        /// ListSavedScansAsync uses.
        /// </summary>
        bool ContainsSavedScans(DeviceType deviceType, BackupSource backupSource);

        Task<List<ScanDescription>> ListAppBackupManifestsAsync(List<DirectoryInfo> directories);

        Task<IList<ScanDescription>> ListCloudBackupManifestsAsync();

        void RefreshAppBackupManifests(DirectoryInfo itunesPath);

        Task AddSavedScanAsync(ScanDescription scanDescription, DirectoryInfo backupLocation);

        Task DeleteSavedScanAsync(Guid scanGuid);

        Task DeleteSavedScanEraserAsync(Guid scanGuid);

        Task DeleteCloudBackupAsync(string snapshotID);

        /// <summary>
        /// Both size queries take the same device type, scan ids and cancellation token; they
        /// differ in their return collection type.
        /// </summary>
        Task<List<BackupSize>> GetAppBackupsSizes(DeviceType deviceType, Guid[] scanIds, CancellationToken cancellationToken);

        /// <summary>
        /// Takes a ManifestProvider.ScanType, which is a separate type from
        /// RecoveryLibWrapper.ScanType.
        /// </summary>
        void UpdateManifest(ManifestProvider.ScanType type, ScanDescription scanDescription);

        ScanDescription GetAppBackupManifestByDeviceID(DeviceType deviceType, string deviceID);

        Task<ScanDescription> LoadScanDescriptionAsync(DirectoryInfo directory);

        Task AddAppBackupManifestAsync(DirectoryInfo backupLocation);

        Task AddCloudBackupManifestAsync(ScanDescription scanDescription);

        Task<IList<BackupSize>> GetAppBackupsSizesAsync(DeviceType deviceType, Guid[] scanIds, CancellationToken cancellationToken);

        Task AddSavedScanForiCloudAsync(ScanDescription scanDescription, DirectoryInfo backupLocation);

        ScanDescription GetIcloudBackupManifestByUdidAndSnapshot(string udid, string snapshot);
    }
}
