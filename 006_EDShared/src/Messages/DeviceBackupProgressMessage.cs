/*
 * Message with one flag saying whether a device backup is in progress.
 */
namespace ED.Shared.Messages
{
    public class DeviceBackupProgressMessage
    {
        public bool IsInProgress { get; private set; }

        public DeviceBackupProgressMessage(bool isInProgress)
        {
            IsInProgress = isInProgress;
        }
    }
}
