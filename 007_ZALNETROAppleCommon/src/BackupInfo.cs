using System;
using System.IO;

namespace ZALNETRO.Apple.Common
{
    /// <summary>
    /// Plain holder of one backup's device and version details; every property is settable and
    /// nothing here checks or fills it.
    /// </summary>
    public class BackupInfo
    {
        // This is the version transfered of the iOS device.
        public string IcloudVersion { get; set; }

        // The device udid (sha1).
        public string Udid { get; set; }

        // The name of the device.
        public string DeviceName { get; set; }

        // The last time the device was backupped.
        public DateTime LastBackupDate { get; set; }

        // The iOS product name of the device.
        public string ProductName { get; set; }

        // The ios product version.
        public string ProductVersion { get; set; }

        // The serie number of the device.
        public string SerialNumber { get; set; }

        // Returns the backup parent directory.
        public DirectoryInfo BackupPath { get; set; }

        // The Total size of the device in bytes.
        public ulong Size { get; set; }

        // The iTunes version ( does not exist on every backups).
        public string iTunesVersion { get; set; }

        // The Snapshot ID
        public string SnapshotId { get; set; }
    }
}
