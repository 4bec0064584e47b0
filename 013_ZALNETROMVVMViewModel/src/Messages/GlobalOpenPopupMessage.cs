namespace ZALNETRO.MVVM.Messages
{
    /// <summary>
    /// Asks the shell to open one of its app-wide popups. Names that callers spell differently for
    /// one popup share its value.
    /// </summary>
    public class GlobalOpenPopupMessage
    {
        public enum PopupType
        {
            Activation,
            ActivationPopup = Activation,
            Activate = Activation,
            NoConnection,
            NoConnectionPopup = NoConnection,
            NoConnectionErrorPopup = NoConnection,
            NoInternetConnection = NoConnection,
            InetConnectPopup = NoConnection,
            CheckUpdatesRequireInternet = NoConnection,
            UpgradePopup,
            ForceUpdatePopup,
            DeleteSavedScanPopup,
            HelpPopup,
            LicensesPopup,
            DeleteIcloudBackupDialog,
            SameVersion,
        }

        public GlobalOpenPopupMessage(PopupType type)
        {
            Type = type;
        }

        public PopupType Type { get; }
    }
}
