namespace ZALNETRO.WcfClient.Contracts
{
    using ZALNETRO.WcfClient.RecoveryDataServiceReference;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using ZALNETRO.Enums;
    using ZALNETRO.Infrastructure.Data;

    /// <summary>
    /// Define tracking actions
    /// </summary>
    public interface ITrackingService
    {
        /// <summary>
        /// Publishes device connected tracking event
        /// </summary>
        /// <param name="device">Instance of <see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.Device"/></param>
        Task PublishDeviceConnectedEventAsync(Device device);

        /// <summary>
        /// Publishes device disconnected event
        /// </summary>
        /// <param name="device">Instance of <see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.Device"/></param>
        Task PublishDeviceDisconnectedEventAsync(Device device);

        /// <summary>
        /// Publishes license activation event
        /// </summary>
        /// <param name="activationCode">License's activation code</param>
        /// <param name="licenseMode">License mode</param>
        /// <param name="version">Product version</param>
        Task PublishActivatedEventAsync(string activationCode, LicenseMode licenseMode, string version);

        /// <summary>
        /// Publishes application build info event
        /// </summary>
        /// <param name="installedDate">Installation date</param>
        /// <param name="version">Product version</param>
        /// <param name="productType">Product type</param>
        /// <param name="buildNumber">Build number</param>
        /// <param name="installedItunesVersion">Itunes version</param>
        Task PublishSoftwareBuildInfoAsync(DateTime installedDate, string version, string productType, string buildNumber, string installedItunesVersion);

        /// <summary>
        /// Publishes gui event
        /// </summary>
        /// <param name="applicationName"><see cref="ZALNETRO.Enums.ApplicationNames"/></param>
        /// <param name="pageName">Page name/Tab name</param>
        /// <param name="controlName">Control name/Button name</param>
        /// <param name="action">Executed action</param>
        Task PublishGUIEventAsync(ApplicationNames applicationName, string pageName, string controlName, string action);

        /// <summary>
        /// Publishes unhandled error event
        /// </summary>
        /// <param name="exception">Exception occurred</param>
        /// <param name="licenseMode">License mode</param>
        /// <param name="version">Product version</param>
        Task PublishUnhandledErrorEventAsync(Exception exception, LicenseMode licenseMode, string version);

        /// <summary>
        /// Publishes device connected tracking event
        /// </summary>
        /// <param name="device">Instance of <see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.Device"/></param>
        Task PublishDeviceConnectedEvent(Device device);

        /// <summary>
        /// Publishes device disconnected event
        /// </summary>
        /// <param name="device">Instance of <see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.Device"/></param>
        Task PublishDeviceDisconnectedEvent(Device device);

        /// <summary>
        /// Publishes license activation event
        /// </summary>
        /// <param name="activationCode">License's activation code</param>
        /// <param name="licenseMode">License mode</param>
        /// <param name="version">Product version</param>
        Task PublishActivatedEvent(string activationCode, LicenseMode licenseMode, string version);

        /// <summary>
        /// Publishes GUI event
        /// </summary>
        /// <param name="applicationName"><see cref="ZALNETRO.Enums.ApplicationNames"/></param>
        /// <param name="pageName">Page name/Tab name</param>
        /// <param name="controlName">Control name/Button name</param>
        /// <param name="action">Executed action</param>
        Task PublishGUIEvent(ApplicationNames applicationName, string pageName, string controlName, string action);

        /// <summary>
        /// Publishes unhandled error event
        /// </summary>
        /// <param name="exception">Exception occurred</param>
        /// <param name="licenseMode">License mode</param>
        /// <param name="version">Product version</param>
        Task PublishUnhandledErrorEvent(Exception exception, LicenseMode licenseMode, string version);

        /// <summary>
        /// Publishes scan performances info
        /// </summary>
        /// <param name="request">Instance of request <see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanPerformanceRequest"/></param>
        Task PublishScanPerformance(ScanPerformanceRequest request);

        /// <summary>
        /// Publishes first run info
        /// </summary>
        /// <param name="date">Info date</param>
        Task PublishFirstRun(string date);

        /// <summary>
        /// Publish recovered data info
        /// </summary>
        /// <param name="recoveryItemsInfo">List of recovered data content represented by <see cref="System.Collections.Generic.Dictionary{TKey,TValue}"/></param>
        Task PublishRecoveryInfoEvent(Dictionary<string, string> recoveryItemsInfo);

        /// <summary>
        /// Publishes device backup status.
        /// </summary>
        /// <param name="request">Instance of <see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.DeviceOrIcloudBackupStatusRequest"/></param>
        Task PublishDeviceBackupStatus(DeviceOrIcloudBackupStatusRequest request);

        /// <summary>
        /// Publishes iCloud backup status.
        /// </summary>
        /// <param name="request">Instance of <see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.DeviceOrIcloudBackupStatusRequest"/></param>
        Task PublishIcloudBackupStatus(DeviceOrIcloudBackupStatusRequest request);
        
        /// <summary>
        /// Publishes backup info
        /// </summary>
        /// <param name="request">Instance of <see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.BackupInfoRequest"/></param>
        Task PublishBackupsInfoEvent(BackupInfoRequest request);

        /// <summary>
        /// Publishes scan selected backup
        /// </summary>
        /// <param name="request">Instance of <see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanSelectedBackupInfoRequest"/></param>
        Task PublishScanSelectedBackupInfoEvent(ScanSelectedBackupInfoRequest request);

        /// <summary>
        /// Publishes application closed event
        /// </summary>
        /// <param name="appName"><see cref="ZALNETRO.Enums.ApplicationNames"/></param>
        Task PublishCloseEvent(ApplicationNames appName);

        /// <summary>
        /// Publishes first run on the Preferences page
        /// </summary>
        /// <param name="appName"><see cref="ZALNETRO.Enums.ApplicationNames"/></param>
        Task PublishFirstRunPreference(ApplicationNames appName);
    }
}
