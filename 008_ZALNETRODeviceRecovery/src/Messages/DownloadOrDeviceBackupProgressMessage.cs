/*
 * Immutable message with one flag reporting whether a download or device backup is running.
 */
namespace ZALNETRO.DeviceRecovery.Messages
{
    class DownloadOrDeviceBackupProgressMessage
    {
        public bool IsInProgress { get; private set; }

        public DownloadOrDeviceBackupProgressMessage(bool isInProgress)
        {
            IsInProgress = isInProgress;
        }
    }
}
