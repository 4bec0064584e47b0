
/*
 * Carries no data; the message type alone is the whole signal.
 */
namespace ZALNETRO.DeviceRecovery.Messages
{
    class CloseExportAndRestorePopupMessage
    {
        #region Constructor

        public CloseExportAndRestorePopupMessage()
        {
        }

        #endregion
    }
}
