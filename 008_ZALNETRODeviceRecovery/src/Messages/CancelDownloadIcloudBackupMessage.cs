/*
 * Immutable message holding a single Cancel flag, fixed when it is constructed.
 */
namespace ZALNETRO.DeviceRecovery.Messages
{
    sealed class CancelDownloadIcloudBackupMessage
    {
        public bool Cancel { get; private set; }

        public CancelDownloadIcloudBackupMessage(bool cancel)
        {
            Cancel = cancel;
        }
    }
}
