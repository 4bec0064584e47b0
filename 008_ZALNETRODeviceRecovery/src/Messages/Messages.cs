using ZALNETRO.DeviceRecovery.Infrastructure;

namespace ZALNETRO.DeviceRecovery.Messages
{
    /// <summary>
    /// Every message here is internal and immutable; its payload is set once in the constructor.
    /// </summary>
    class ApplyAdvancedSearchMessage
    {
        public ScanResultsSearchParameters SearchParameters { get; }
        public ApplyAdvancedSearchMessage(ScanResultsSearchParameters searchParameters) { SearchParameters = searchParameters; }
    }

    class ClosePopupWithStepsMessage
    {
        public bool Result { get; }
        public ClosePopupWithStepsMessage(bool result) { Result = result; }
    }

    class DecryptBackupMessage
    {
        public string Password { get; }
        public DecryptBackupMessage(string password) { Password = password; }
    }

    class DeleteIcloudBackupMessage
    {
        public bool DeleteIcloudBackup { get; }
        public DeleteIcloudBackupMessage(bool deleteIcloudBackup) { DeleteIcloudBackup = deleteIcloudBackup; }
    }

    class DeleteSavedScanMessage
    {
        public bool DeleteSavedScan { get; }
        public DeleteSavedScanMessage(bool deleteSavedScan) { DeleteSavedScan = deleteSavedScan; }
    }

    class DeviceTrustMessage
    {
        public bool IsTrusted { get; }
        public DeviceTrustMessage(bool isTrusted) { IsTrusted = isTrusted; }
    }

    class DialogPopupCloseButtonEnabledMessage
    {
        public bool IsEnabled { get; }
        public DialogPopupCloseButtonEnabledMessage(bool isEnabled) { IsEnabled = isEnabled; }
    }

    /// <summary>
    /// Carries which of the three modes was picked: export, restore or PDF.
    /// </summary>
    class ExportOptionSelectedMessage
    {
        public ModeSteps Step { get; }
        public ExportOptionSelectedMessage(ModeSteps step) { Step = step; }
    }

    class LicenseHasBeenUpdatedMessage
    {
        public bool HasSuccedeed { get; }
        public LicenseHasBeenUpdatedMessage(bool hasSuccedeed) { HasSuccedeed = hasSuccedeed; }
    }

    class LogOutFromICloudMessage
    {
        public bool MustLogout { get; }
        public LogOutFromICloudMessage(bool mustLogout) { MustLogout = mustLogout; }
    }

    class LogOutFromUploadYourBackupMessage
    {
        public bool MustLogout { get; }
        public LogOutFromUploadYourBackupMessage(bool mustLogout) { MustLogout = mustLogout; }
    }

    /// <summary>
    /// No payload: the type alone is the signal, as with RestorePopupResetToFirstTabMessage and
    /// RefreshAfterItunesHasBeenInstalled.
    /// </summary>
    class ResizeUnlockContentPopupMessage
    {
    }

    class RestoreJourneyMessage
    {
        public bool IsRestoreReady { get; }
        public RestoreJourneyMessage(bool isRestoreReady) { IsRestoreReady = isRestoreReady; }
    }

    class RestorePopupResetToFirstTabMessage
    {
    }

    class TabNavigationMessage
    {
        public string Header { get; }
        public TabNavigationMessage(string header) { Header = header; }
    }

    class RefreshAfterItunesHasBeenInstalled
    {
    }

    /// <summary>
    /// App sends this when started with --scan, once the shell has loaded.
    /// </summary>
    class OpenScanResultsMessage
    {
        public System.Guid ScanId { get; }
        public OpenScanResultsMessage(System.Guid scanId) { ScanId = scanId; }
    }

    class OpenBackupListMessage
    {
        public string BackupDeviceSerialNumber { get; }
        public OpenBackupListMessage(string backupDeviceSerialNumber) { BackupDeviceSerialNumber = backupDeviceSerialNumber; }
    }

    class RefreshICloudActionAfterLoginMessage
    {
        public bool HasLoginSucceeded { get; }
        public bool HasClosedLoginPopupVolontarily { get; }
        public RefreshICloudActionAfterLoginMessage(bool hasLoginSucceeded, bool hasClosedLoginPopupVolontarily) { HasLoginSucceeded = hasLoginSucceeded; HasClosedLoginPopupVolontarily = hasClosedLoginPopupVolontarily; }
    }
}
