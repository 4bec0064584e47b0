/*
 * Requests a popup of a given PopupType, optionally with one untyped parameter or with a title and
 * message. Each constructor sets the type plus one group of the other fields and leaves the rest
 * null. ICloudLoginStep1 uses the title-and-message form with GeneralExceptionDialog.
 */
namespace ZALNETRO.DeviceRecovery.Messages
{
    class OpenPopupMessage
    {
        #region PopupType

        public enum PopupType
        {
            About,
            Settings,
            ICloudLoginPopup,
            CheckAppUpdates,
            OpenChat,
            ActivationDialog,
            ActivationDialogForRestrictionCode,
            DecryptionDialog,
            GeneralExceptionDialog,
            LogOutFromIcloudDialog,
            LogOutFromUploadYourBackupDialog,
            ExportRestoreDialog,
            AdvancedFilterDialog,
            NoInternetConnection,
        }

        #endregion

        public PopupType Type { get; private set; }
        public object Parameter { get; private set; }
        public string Title { get; private set; }
        public string Message { get; private set; }

        public OpenPopupMessage(PopupType type)
        {
            Type = type;
        }

        /// <summary>
        /// Parameter is a plain object, so the receiver must know what each popup kind expects and
        /// cast it.
        /// </summary>
        public OpenPopupMessage(PopupType type, object parameter)
        {
            Type = type;
            Parameter = parameter;
        }

        /// <summary>
        /// Title and Message are stored unchanged; ICloudLoginStep1 localises most of them before
        /// sending, but not all.
        /// </summary>
        public OpenPopupMessage(PopupType type, string title, string message)
        {
            Type = type;
            Title = title;
            Message = message;
        }

    }
}
