using System;
using ZALNETRO.Enums.RecoveryLibWrapper;

namespace ZALNETRO.RecoveryLibWrapper
{
    /// <summary>
    /// The explicit numeric values are part of the contract, so keep them fixed. Finished is 0, so
    /// a default or unset value reads as Finished, not InProgress.
    /// </summary>
    public enum RecoveryProgress : int
    {
        Finished = 0,
        Canceled = 1,
        InProgress = 2,
        Failed = 3,
        Paused = 4,
        PartCompleted = 5
    };

    /// <summary>
    /// Every property has a private setter, so an instance never changes after construction.
    /// Listeners may keep or share it.
    /// </summary>
    public class ScanStatusChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Scan id from library. N'th run of particual scanProcedure.
        /// </summary>
        public Guid ScanId { get; private set; }

        /// <summary>
        /// Recovery progress
        /// </summary>
        public RecoveryProgress Status { get; private set; }

        /// <summary>
        /// Scan totalProgress
        /// </summary>
        public int Progress { get; private set; }


        /// <summary>
        /// Current scan type
        /// </summary>
        public ScanType? CurrentType { get; private set; }

        /// <summary>
        /// Os of device from backup
        /// </summary>
        public DeviceOS DeviceOs { get; private set; }


        /// <summary>
        /// Values are stored as given, with no range check on progress. A null currentType means no
        /// scan type is reported.
        /// </summary>
        public ScanStatusChangedEventArgs(Guid scanId, RecoveryProgress status, int progress, ScanType? currentType, DeviceOS deviceOs)
        {
            ScanId = scanId;
            Status = status;
            Progress = progress;
            CurrentType = currentType;
            DeviceOs = deviceOs;
        }
    }
}
