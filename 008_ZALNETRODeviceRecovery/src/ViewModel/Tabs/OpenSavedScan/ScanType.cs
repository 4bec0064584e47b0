namespace ZALNETRO.DeviceRecovery.ViewModel.Tabs.OpenSavedScan
{
    /// <summary>Where a saved scan's data came from.</summary>
    public enum ScanType { FromIcloud, FromDevice, FromBackup }
}
