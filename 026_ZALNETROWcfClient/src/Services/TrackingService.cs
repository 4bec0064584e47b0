/*
 * Sends usage and telemetry events to a remote tracking service over a WCF channel. Each public
 * method builds or passes through a single request value and gives the channel's InvokeAsync a
 * pair of selectors for the service's Begin and End operations. It returns the resulting Task
 * without awaiting it, so callers see completion or failure only by awaiting. One channel is
 * created per TrackingService instance and shared by all its methods. Most methods without the
 * Async suffix forward to their Async counterpart, but PublishActivatedEvent builds its own
 * request instead.
 */
using ZALNETRO.WcfClient.RecoveryDataServiceReference;
using ZALNETRO.Enums;
using ZALNETRO.Infrastructure.Data;
using ZALNETRO.WcfClient.Contracts;
using ZALNETRO.WcfClient.Utils;
using Ninject.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZALNETRO.WcfClient.Services
{
    public class TrackingService : BaseService, ITrackingService
    {
        /// <summary>
        /// Created once in the constructor and reused for every call, this is the only field this
        /// class declares.
        /// </summary>
        private readonly WcfClientChannel<ITracking> _clientProxy;

        /// <summary>
        /// The logger goes to BaseService, and this constructor only sets up the channel.
        /// </summary>
        public TrackingService(ILogger logger) : base(logger)
        {
            _clientProxy = new WcfClientChannel<ITracking>();
        }

        #region Async methods. Naming convention is {Name of method}Async

        public Task PublishDeviceConnectedEventAsync(Device device)
        {
            // The selectors name the paired Begin/End asynchronous-programming-model operations,
            // and the device is passed to InvokeAsync as is, with no null check here.
            return _clientProxy.InvokeAsync(c => c.BeginPublishDeviceConnectedEvent, c => c.EndPublishDeviceConnectedEvent, device);
        }

        public Task PublishDeviceDisconnectedEventAsync(Device device)
        {
            return _clientProxy.InvokeAsync(c => c.BeginPublishDeviceDisconnectedEvent, c => c.EndPublishDeviceDisconnectedEvent, device);
        }

        public Task PublishActivatedEventAsync(string activationCode, LicenseMode licenseMode, string version)
        {
            // Packs the three values into one request object, which is the single argument given
            // to InvokeAsync.
            var request = new ActivationEventRequest { ActivationCode = activationCode, LicenseMode = licenseMode, Version = version};
            return _clientProxy.InvokeAsync(c => c.BeginPublishActivatedEvent, c => c.EndPublishActivatedEvent, request);
        }

        public Task PublishSoftwareBuildInfoAsync(DateTime installedDate, string version, string productType, string buildNumber, string installedItunesVersion)
        {
            var request = new SoftwareBuildInfoEventRequest { InstalledDate = installedDate, Version = version, ProductType = productType, BuildNumber = buildNumber, InstalledItunesVersion = installedItunesVersion};
            return _clientProxy.InvokeAsync(c => c.BeginPublishSoftwareBuildInfo, c => c.EndPublishSoftwareBuildInfo, request);
        }

        public Task PublishGUIEventAsync(ApplicationNames applicationName, string pageName, string controlName, string action)
        {
            var request = new GuiEventRequest { ApplicationName = applicationName, PageName = pageName, ControlName = controlName, Action = action};
            return _clientProxy.InvokeAsync(c => c.BeginPublishGUIEvent, c => c.EndPublishGUIEvent, request);
        }

        public Task PublishUnhandledErrorEventAsync(Exception exception, LicenseMode licenseMode, string version)
        {
            // The exception must not be null, since Message, Source and StackTrace are read from
            // it directly. A missing inner exception leaves InnerExceptionStackTrace null through
            // the ?. operator, and only the inner exception's stack trace is sent, not its
            // message.
            var request = new UnhandledErrorEventRequest
            {
                Message = exception.Message,
                Source = exception.Source,
                StackTrace = exception.StackTrace,
                InnerExceptionStackTrace = exception.InnerException?.StackTrace,
                LicenseMode = licenseMode,
                Version = version
            };
            return _clientProxy.InvokeAsync(c => c.BeginPublishUnhandledErrorEvent, c => c.EndPublishUnhandledErrorEvent, request);
        }

        #endregion Async

        #region Methods without the Async suffix (Name of method)

        /// <summary>
        /// Forwards to the Async version, so both names send the same event and return the same
        /// Task.
        /// </summary>
        public Task PublishDeviceConnectedEvent(Device device)
        {
            return PublishDeviceConnectedEventAsync(device);
        }

        public Task PublishDeviceDisconnectedEvent(Device device)
        {
            return PublishDeviceDisconnectedEventAsync(device);
        }

        public Task PublishActivatedEvent(string activationCode, LicenseMode licenseMode, string version)
        {
            // This repeats the request construction of PublishActivatedEventAsync instead of
            // forwarding to it, so any change to the request fields must be made in both places.
            var request = new ActivationEventRequest { ActivationCode = activationCode, LicenseMode = licenseMode, Version = version};
            return _clientProxy.InvokeAsync(c => c.BeginPublishActivatedEvent, c => c.EndPublishActivatedEvent, request);
        }

        public Task PublishGUIEvent(ApplicationNames applicationName, string pageName, string controlName, string action)
        {
            return PublishGUIEventAsync(applicationName, pageName, controlName, action);
        }

        public Task PublishUnhandledErrorEvent(Exception exception, LicenseMode licenseMode, string version)
        {
            return PublishUnhandledErrorEventAsync(exception, licenseMode, version);
        }

        #endregion

        /// <summary>
        /// The methods from here on have no Async twin, and each sends a ready-built request or
        /// plain value unchanged.
        /// </summary>
        public Task PublishScanPerformance(ScanPerformanceRequest request)
        {
            return _clientProxy.InvokeAsync(c => c.BeginPublishScanPerformance, c => c.EndPublishScanPerformance, request);
        }

        public Task PublishFirstRun(string date)
        {
            // The first-run date is sent as a string in whatever format the caller produced, with
            // no parsing or validation here.
            return _clientProxy.InvokeAsync(c => c.BeginPublishFirstRun, c => c.EndPublishFirstRun, date);
        }

        public Task PublishRecoveryInfoEvent(Dictionary<string, string> recoveryItemsInfo)
        {
            return _clientProxy.InvokeAsync(c => c.BeginPublishRecoveruInfoEvent, c => c.EndPublishRecoveruInfoEvent, recoveryItemsInfo);
        }

        public Task PublishDeviceBackupStatus(DeviceOrIcloudBackupStatusRequest request)
        {
            return _clientProxy.InvokeAsync(c => c.BeginPublishDeviceBackupStatus, c => c.EndPublishDeviceBackupStatus, request);
        }

        public Task PublishIcloudBackupStatus(DeviceOrIcloudBackupStatusRequest request)
        {
            return _clientProxy.InvokeAsync(c => c.BeginPublishIcloudBackupStatus, c => c.EndPublishIcloudBackupStatus, request);
        }

        public Task PublishBackupsInfoEvent(BackupInfoRequest request)
        {
            return _clientProxy.InvokeAsync(c => c.BeginPublishBackupsInfoEvent, c => c.EndPublishBackupsInfoEvent, request);
        }

        public Task PublishScanSelectedBackupInfoEvent(ScanSelectedBackupInfoRequest request)
        {
            return _clientProxy.InvokeAsync(c => c.BeginPublishScanSelectedBackupInfoEvent, c => c.EndPublishScanSelectedBackupInfoEvent, request);
        }

        public Task PublishCloseEvent(ApplicationNames appName)
        {
            // Only the application name is sent, and the close and first-run-preference events
            // carry no other data.
            return _clientProxy.InvokeAsync(c => c.BeginPublishCloseEvent, c => c.EndPublishCloseEvent, appName);
        }

        public Task PublishFirstRunPreference(ApplicationNames appName)
        {
            return _clientProxy.InvokeAsync(c => c.BeginPublishFirstRunPreference, c => c.EndPublishFirstRunPreference, appName);
        }
    }
}
