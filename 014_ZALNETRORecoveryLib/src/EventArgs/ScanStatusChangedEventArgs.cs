/*
 * Event payload for a status change in one scan: its status, an integer progress value, the device
 * OS, the scan type currently being worked on, and whether the recovery process is running. Every
 * value is set in the constructor and is read-only afterwards.
 */
using System;
using RecoveryLibWrapper = ZALNETRO.Enums.RecoveryLibWrapper;
using ZALNETRO.RecoveryLib.Data;

namespace ZALNETRO.RecoveryLib.EventArgs
{
    public class ScanStatusChangedEventArgs : System.EventArgs
    {
        public Guid ScanId { get; private set; }
        public RecoveryProgress Status { get; private set; }
        public int Progress { get; private set; }

        public RecoveryLibWrapper.DeviceOS DeviceOs { get; private set; }

        /// <summary>
        /// Null when the sender passes no current scan type.
        /// </summary>
        public RecoveryLibWrapper.ScanType? CurrentType { get; private set; }
        public bool IsRecoveryProcessRunning { get; private set; }

        public ScanStatusChangedEventArgs(Guid scanId, RecoveryProgress status, int progress, RecoveryLibWrapper.ScanType? currentType, RecoveryLibWrapper.DeviceOS deviceOs, bool isRunning)
        {
            ScanId = scanId;
            Status = status;
            Progress = progress;
            CurrentType = currentType;
            DeviceOs = deviceOs;
            IsRecoveryProcessRunning = isRunning;
        }
        
    }
}
