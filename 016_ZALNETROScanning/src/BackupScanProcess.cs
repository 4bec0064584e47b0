/*
 * Holds the settings for scanning one backup and one result entry for each requested scan type.
 * The constructor copies its arguments into the properties, then asks ScanTypeExt.GetScanTypes to
 * expand scanTypes. It adds one BackupScanProcessResult with an empty Items list for each type
 * returned, skipping ScanType.All.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using ZALNETRO.Enums.RecoveryLibWrapper;
using ED.Shared.Data;

namespace ZALNETRO.Scanning {
    /// <summary>
    /// Result slot for a single scan type. The constructor sets only ScanType and an empty Items
    /// list, so the flags start false.
    /// </summary>
    public class BackupScanProcessResult {
        public ScanType ScanType { get; set; }
        public bool ScanTypeDatabaseInBackupPathDirectory { get; set; }
        public List<BasicData> Items { get; set; }
        public bool ItemsHaveBeenLoadedWithContentOfDatFile { get; set; }
        public bool SendToUI { get; set; }
    }
    public class BackupScanProcess {
        public Guid ScanId { get; set; }
        public string iOSversion { get; set; }
        public DirectoryInfo BackupPathLocation { get; set; }
        public DirectoryInfo OutputDirectoryPath { get; set; }
        public bool IsScanSourceReference { get; set; }

        /// <summary>
        /// //la position du backup dans l'ordre des backup decroissante des dates des backups (1 = last backup, 2 = backup n-1,000, 3 = ....)
        /// </summary>
        public int BackupPositionOrderedByDateDesc { get; set; }

        /// <summary>
        /// Filled by the constructor in the order GetScanTypes returns the types, and never holds
        /// ScanType.All.
        /// </summary>
        public List<BackupScanProcessResult> ScanResults { get; set; }

        public BackupScanProcess(Guid scanId, string iosVersion, DirectoryInfo backupPathLocation, DirectoryInfo outputDirectoryPath, ScanType scanTypes,
            bool isScanSourceReference, int backupPositionOrderedByDateDesc) {

            this.ScanId = scanId;
            this.iOSversion = iosVersion;
            this.BackupPathLocation = backupPathLocation;
            this.OutputDirectoryPath = outputDirectoryPath;
            this.IsScanSourceReference = isScanSourceReference;
            this.BackupPositionOrderedByDateDesc = backupPositionOrderedByDateDesc;

            // Created before the loop, so it is empty, not null, when no types come back.
            this.ScanResults = new List<BackupScanProcessResult>();


            foreach (ScanType scanType in ScanTypeExt.GetScanTypes(scanTypes)) {
                // If GetScanTypes yields only All, ScanResults stays empty.
                if (scanType != ScanType.All) {
                    this.ScanResults.Add(new BackupScanProcessResult() {
                        ScanType = scanType,
                        Items = new List<BasicData>()
                    });
                }
            }
        }
    }
}
