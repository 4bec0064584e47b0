/*
 * Holds the metadata of one scan: the device it came from, where its backup sits, timings, size,
 * OS details, which data categories were scanned and processed, and item counts. It has no logic.
 * RecoveryDataProvider reads only ScanId from it, and uses it to find the scan's folder for the
 * encrypted per-category files.
 */
using System;
using ZALNETRO.Enums;
using RecoveryLibWrapper = ZALNETRO.Enums.RecoveryLibWrapper;

namespace ZALNETRO.RecoveryLib.Data
{
    public class ScanDescription
    {
        public DeviceType DeviceType { get; set; }
        public BackupSource BackupSource { get; set; }

        public string BackupLocation { get; set; }
        public string NonEncryptedBackupLocation { get; set; }
        public Guid ScanId { get; set; }
        public string SerialNumber { get; set; }
        public string DeviceId { get; set; }
        public string SnapshotId { get; set; }
        public DateTime ScanTime { get; set; }
        public DateTime BackupTime { get; set; }
        public string DeviceName { get; set; }
        public string DeviceModel { get; set; }
        public string DeviceManufacturer { get; set; }
        public string DeviceImei { get; set; }
        public ulong Size { get; set; }

        public RecoveryLibWrapper.ScanType ScanTypes { get; set; }

        public RecoveryLibWrapper.DeviceOS DeviceOs { get; set; }
        public string DeviceOsVersion { get; set; }

        public bool IsProcessed { get; set; }
        public RecoveryLibWrapper.ScanType ProcessedTypes { get; set; }

        /// <summary>
        /// Nullable, so an unset count stays distinct from a count of zero.
        /// </summary>
        public ulong? ExistingItemsCount { get; set; }
        public ulong? DeletedItemsCount { get; set; }

        public DateTime? LastRestoreDateTime { get; set; }
        public string ITunesVersion { get; set; }

        public bool IsEncrypted { get; set; }
    }
}
