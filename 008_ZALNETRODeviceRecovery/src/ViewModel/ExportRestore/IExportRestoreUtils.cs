namespace ZALNETRO.DeviceRecovery.ViewModel.ExportRestore
{
    /// <summary>What the export/restore wizard asks of the running export, PDF print or restore.</summary>
    public interface IExportRestoreUtils
    {
        bool IsOperationBusy { get; }
        void Pause();
        void Resume();
        void CancelTask();
    }

    public interface IRestoreUtils
    {
        /// <summary>Stops listening for the device being plugged in or out.</summary>
        void UnregisterDeviceConnection();
    }
}
