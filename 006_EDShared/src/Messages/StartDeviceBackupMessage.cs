/*
 * Immutable message carrying whether a device backup should start, the backup source and the
 * device OS version text.
 */
using ZALNETRO.Enums;

namespace ED.Shared.Messages
{
    public class StartDeviceBackupMessage
    {
        public bool Start { get; private set; }
        public BackupSource ScanSource { get; private set; }
        public string DeviceOSVersion { get; private set; }

        public StartDeviceBackupMessage(bool start, BackupSource scanSource, string deviceOsVersion)
        {
            Start = start;
            ScanSource = scanSource;
            DeviceOSVersion = deviceOsVersion;
        }
    }
}
