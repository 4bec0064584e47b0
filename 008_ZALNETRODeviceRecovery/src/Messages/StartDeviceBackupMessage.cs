/*
 * Immutable message bundling a start flag, a BackupSource value and the device OS version as text.
 * All three are fixed at construction through private setters.
 */
using ZALNETRO.Enums;
using System;

namespace ZALNETRO.DeviceRecovery.Messages
{
    class StartDeviceBackupMessage
    {
        public bool Start { get; private set; }
        public BackupSource ScanSource { get; private set; }
        public String DeviceOSVersion { get; private set; }

        public StartDeviceBackupMessage(bool start, BackupSource scanSource, String deviceOsVersion)
        {
            Start = start;
            ScanSource = scanSource;
            DeviceOSVersion = deviceOsVersion;
        }
    }
}
