/*
 * Event payload for scan timing: the status, the backup source, start and stop times turned into
 * strings at construction, and a duration passed in already formatted.
 */
using ZALNETRO.Enums;
using ZALNETRO.RecoveryLib.Data;

namespace ZALNETRO.RecoveryLib.EventArgs
{
    public class MeasureScanPerformanceEventArgs : System.EventArgs
    {
        public RecoveryProgress Status { get; private set; }
        public string StartTime { get; private set; }
        public string StopTime { get; private set; }
        public string Duration { get; private set; }
        public BackupSource BackupSource { get; private set; }

        public MeasureScanPerformanceEventArgs(RecoveryProgress status, BackupSource backupSource, System.DateTime? starttime, System.DateTime? stoptime, string duration)
        {
            this.Status = status;
            this.BackupSource = backupSource;
            // "g" is the current culture's general short date plus short time pattern. A null
            // start or stop time stays null rather than becoming an empty string.
            this.StartTime = starttime?.ToString("g");
            this.StopTime = stoptime?.ToString("g");
            this.Duration = duration;
        }
        
    }
}
