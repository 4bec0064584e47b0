/*
 * Receives calls the service makes back into the client and republishes each one as a .NET event.
 * One instance implements four callback contracts. Only the synchronous Notify methods work; every
 * Begin/End variant throws NotSupportedException. Each event is raised on the thread that calls
 * the Notify method, and with no subscribers the notification has no effect. The class also
 * remembers the most recently connected device, updating it from connect and disconnect
 * notifications and exposing it through GetLastConnecteDevice.
 */
using ZALNETRO.WcfClient.RecoveryDataServiceReference;
using ZALNETRO.WcfClient.Contracts;
using System;
using ZALNETRO.Enums;
using ZALNETRO.Enums.RecoveryLibWrapper;

namespace ZALNETRO.WcfClient.Services
{
    /// <summary>
    /// A client callback implementation(methods called from wcf server)
    /// </summary>
    public class ClientCallback :ICommonActionsCallback,IRecoverySourcesCallback, ICallbackService, IExportDataCallback
    {
        #region Events
        #region ICommonActionsCallback
        /// <summary>
        /// DeviceConnected and DeviceDisconnected are raised only after _lastConnectedDevice has
        /// been updated.
        /// </summary>
        public event EventHandler<DeviceEventArgs> DeviceConnected;
        public event EventHandler<DeviceEventArgs> DeviceDisconnected;
        public event EventHandler<AppUpdatedEventArgs> AppUpdated;
        public event EventHandler<VisibilityRequestedEventArgs> ConsoleVisibilityRequested;
        public event EventHandler<VisibilityRequestedEventArgs> RecoveryToolVisibilityRequested;
        public event EventHandler ConfigLoaded;

        public event EventHandler<LicenseUpdatedEventArgs> LicenseUpdated;
        public event EventHandler<ProgressUpdatedEventArgs> ProgressUpdated;
        public event EventHandler<ScanStatusChangedEventArgs> ScanStatusChanged;
        public event EventHandler<DiskScanFinishedEventArgs> DiskScanFinished;
        public event EventHandler<DiskScanFileRecoveredEventArgs> DiskScanFileRecovered;

        /// <summary>
        /// This event is declared but is not raised by any method here.
        /// </summary>
        public event EventHandler ActivationPopuprequested;

        public event EventHandler<ComputeScanPerformanceEventArgs> ComputeScanPerformanceUpdated;

        public event EventHandler<CompatibilityDbDownloadedEventArgs> CompatibilityDbDownloaded;
        #endregion
        #endregion
        #region Implementation of ICommonActionsCallback

        /// <summary>
        /// Set on every connect. Cleared on disconnect only when the device identifiers match. Read
        /// through GetLastConnecteDevice.
        /// </summary>
        private Device _lastConnectedDevice;
        public void NotifyDeviceConnected(Device device)
        {
            // The private helper records the device before raising the event.
            OnDeviceConnected(device);
        }

        /// <summary>
        /// The asynchronous form of the callback is not supported, so a caller that reaches it
        /// receives NotSupportedException. The same holds for every Begin/End pair below.
        /// </summary>
        public IAsyncResult BeginNotifyDeviceConnected(Device device, AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        public void EndNotifyDeviceConnected(IAsyncResult result)
        {
            throw new NotSupportedException();
        }

        public void NotifyDeviceDisconnected(Device device)
        {
            OnDeviceDisconnected(device);
        }

        public IAsyncResult BeginNotifyDeviceDisconnected(Device device, AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        public void EndNotifyDeviceDisconnected(IAsyncResult result)
        {
            throw new NotSupportedException();
        }

        public void NotifyAppUpdate(VersionInfo versionInfo)
        {
            // Wraps the version info in event arguments unchanged.
            AppUpdated?.Invoke(this, new AppUpdatedEventArgs(versionInfo));
        }

        public IAsyncResult BeginNotifyAppUpdate(VersionInfo versionInfo, AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        public void EndNotifyAppUpdate(IAsyncResult result)
        {
            throw new NotSupportedException();
        }

        public void NotifyConsoleVisibility(bool isVisible)
        {
            // Forwards the requested visibility flag as it was received.
            ConsoleVisibilityRequested?.Invoke(this, new VisibilityRequestedEventArgs(isVisible));
        }

        public IAsyncResult BeginNotifyConsoleVisibility(bool isVisible, AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        public void EndNotifyConsoleVisibility(IAsyncResult result)
        {
            throw new NotSupportedException();
        }

        public void NotifyRecoveryToolVisibility(bool isVisible)
        {
            RecoveryToolVisibilityRequested?.Invoke(this, new VisibilityRequestedEventArgs(isVisible));
        }

        public IAsyncResult BeginNotifyRecoveryToolVisibility(bool isVisible, AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        public void EndNotifyRecoveryToolVisibility(IAsyncResult result)
        {
            throw new NotSupportedException();
        }

        public void NotifyConfigurationLoaded()
        {
            // Uses EventArgs.Empty because the notification carries no data.
            ConfigLoaded?.Invoke(this, EventArgs.Empty);
        }

        public IAsyncResult BeginNotifyConfigurationLoaded(AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        public void EndNotifyConfigurationLoaded(IAsyncResult result)
        {
            throw new NotSupportedException();
        }

        public void NotifyLicenseUpdated(LicenseData license)
        {
            // Subscribers receive the license data as delivered by the service.
            LicenseUpdated?.Invoke(this, new LicenseUpdatedEventArgs(license));
        }

        public IAsyncResult BeginNotifyLicenseUpdated(LicenseData license, AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        public void EndNotifyLicenseUpdated(IAsyncResult result)
        {
            throw new NotSupportedException();
        }

        public void NotifyScanProgress(Guid scanId, RecoveryProgress status, int progress, ScanType? currentType)
        {
            // Forwards all four values unchanged. currentType may be null, and progress is passed
            // through without range checks.
            ScanStatusChanged?.Invoke(this, new ScanStatusChangedEventArgs(scanId, status, progress, currentType));
        }

        public IAsyncResult BeginNotifyScanProgress(Guid scanId, RecoveryProgress status, int progress, ScanType? currentType, AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        public void EndNotifyScanProgress(IAsyncResult result)
        {
            throw new NotSupportedException();
        }

        public void NotifyDiskScan(int numberOfFilesRecovered, bool isCancelled)
        {
            // Reports the count of recovered files together with whether the scan was cancelled,
            // so a cancelled scan can still report a non-zero count.
            DiskScanFinished?.Invoke(this, new DiskScanFinishedEventArgs(numberOfFilesRecovered, isCancelled));
        }

        public IAsyncResult BeginNotifyDiskScan(int numberOfFilesRecovered, bool isCancelled, AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        public void EndNotifyDiskScan(IAsyncResult result)
        {
            throw new NotSupportedException();
        }

        public void NotifyFileRecovered(File file, ContentType type)
        {
            // Raised once for each file the service reports, carrying the file and its content
            // type.
            DiskScanFileRecovered?.Invoke(this, new DiskScanFileRecoveredEventArgs(file, type));
        }

        public IAsyncResult BeginNotifyFileRecovered(File file, ContentType type, AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        public void EndNotifyFileRecovered(IAsyncResult result)
        {
            throw new NotSupportedException();
        }

        public void NotifyOperationProgress(decimal progress)
        {
            // The progress value is passed through as a decimal with no rounding or clamping.
            ProgressUpdated?.Invoke(this, new ProgressUpdatedEventArgs(progress));
        }

        public IAsyncResult BeginNotifyOperationProgress(decimal progress, AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        public void EndNotifyOperationProgress(IAsyncResult result)
        {
            throw new NotSupportedException();
        }

        public void NotifyComputeScanPerformance(RecoveryProgress status, ScanType? currentType)
        {
            // Only the states Finished, Canceled and Failed raise ComputeScanPerformanceUpdated.
            // Any other RecoveryProgress value is ignored.
            switch (status)
            {
                case RecoveryProgress.Finished:
                case RecoveryProgress.Canceled:
                case RecoveryProgress.Failed:
                    ComputeScanPerformanceUpdated?.Invoke(this, new ComputeScanPerformanceEventArgs(status, currentType));
                    break;
            }            
        }

        public IAsyncResult BeginNotifyComputeScanPerformance(RecoveryProgress status, ScanType? currentType, AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        public void EndNotifyComputeScanPerformance(IAsyncResult result)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Notifies client that the compatibility database was downloaded.
        /// </summary>
        /// <param name="directory"></param>
        /// <param name="filename"></param>
        public void NotifyCompatibilityDbSuccessfullyDownloaded(string directory, string filename)
        {
            // Passes the directory and file name separately, exactly as received.
            CompatibilityDbDownloaded?.Invoke(this, new CompatibilityDbDownloadedEventArgs(directory, filename));
        }

        public IAsyncResult BeginNotifyCompatibilityDbSuccessfullyDownloaded(string directory, string filename, AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        public void EndNotifyCompatibilityDbSuccessfullyDownloaded(IAsyncResult result)
        {
            throw new NotSupportedException();
        }

        #endregion
        #region Private methods

        private void OnDeviceConnected(Device d)
        {
            // Storing the device before invoking the event means handlers calling
            // GetLastConnecteDevice already see it.
            _lastConnectedDevice = d;
            DeviceConnected?.Invoke(this, new DeviceEventArgs(d));
        }

        private void OnDeviceDisconnected(Device d)
        {
            // Clears the stored device only when both it and d are non-null and their
            // DeviceUniqueIdentifier values are equal. For example, connect A, connect B,
            // disconnect A leaves B stored; then disconnect B clears it.
            if (_lastConnectedDevice != null && d != null && d.DeviceUniqueIdentifier == _lastConnectedDevice.DeviceUniqueIdentifier)
            {
                _lastConnectedDevice = null;
            }
            // Raised for every disconnect, including a null device or one that does not match the
            // stored device.
            DeviceDisconnected?.Invoke(this, new DeviceEventArgs(d));
        }

        /// <summary>
        /// Returns null before any connect notification and after the matching device disconnects.
        /// </summary>
        public Device GetLastConnecteDevice()
        {
            return this._lastConnectedDevice;
        }
        #endregion
    }
}
