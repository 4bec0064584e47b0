/*
 * Declares the callback surface a client subscribes to, with one event per service notification,
 * each typed with its matching argument class, plus a query for the last connected device.
 * ConfigLoaded uses the plain EventHandler, so it carries no data.
 */
using ZALNETRO.WcfClient.RecoveryDataServiceReference;
using System;

namespace ZALNETRO.WcfClient.Contracts
{
    /// <summary>
    /// Callback. Triggers on events.
    /// </summary>
    public interface ICallbackService
    {
        #region These are events that can be subscribed to and are raised when the corresponding event happens.
        event EventHandler<DeviceEventArgs> DeviceConnected;
        event EventHandler<DeviceEventArgs> DeviceDisconnected;
        event EventHandler<AppUpdatedEventArgs> AppUpdated;
        event EventHandler<VisibilityRequestedEventArgs> ConsoleVisibilityRequested;
        event EventHandler<VisibilityRequestedEventArgs> RecoveryToolVisibilityRequested;
        event EventHandler ConfigLoaded;
        event EventHandler<LicenseUpdatedEventArgs> LicenseUpdated;
        event EventHandler<ProgressUpdatedEventArgs> ProgressUpdated;
        event EventHandler<ScanStatusChangedEventArgs> ScanStatusChanged;
        event EventHandler<DiskScanFinishedEventArgs> DiskScanFinished;
        event EventHandler<DiskScanFileRecoveredEventArgs> DiskScanFileRecovered;
        #endregion

        /// <summary>
        /// A synchronous query placed among the events, it returns a Device directly instead of
        /// through DeviceEventArgs.
        /// </summary>
        Device GetLastConnecteDevice();
        event EventHandler<ComputeScanPerformanceEventArgs> ComputeScanPerformanceUpdated;
        event EventHandler<CompatibilityDbDownloadedEventArgs> CompatibilityDbDownloaded;
    }
}
