/*
 * Declares the contract for reporting application events to analytics: UI interactions, device
 * connects, activation, install and build details, crashes, scan and backup results, and the
 * recovery wrapper's lifecycle. Every member returns void, so callers get no result back from a
 * publish.
 */
using System;
using ZALNETRO.Enums;
using System.Collections.Generic;
using ZALNETRO.Infrastructure.Data;

namespace Legacy.IW.Tracking
{
    public interface IAnalyticsApi
    {
        void PublishGUIControlEvent(ApplicationNames applicationName, string pageName, string controlName, String action);
        void PublishDeviceConnectedEvent(string deviceId, string deviceType);
        void PublishDeviceDisconnectedEvent(string deviceId, string deviceType);
        void PublishMessageEvent(string message);
        void PublishReportBeforeDriverInstallation(string eventName, string message);
        void PublishActivatedEvent(string activationCode, LicenseMode licenseMode, string version);
        /// <summary>
        /// installedDate is nullable, so build info can still be published when no install date is
        /// known.
        /// </summary>
        void PublishSoftwareBuildInfoEvent(DateTime? installedDate, string version, string productType, string installedItunesVersion);
        void PublishCrashReport(string message, string source, string stackTrace, string innerExceptionStackTrace, LicenseMode licenseMode);
        /// <summary>
        /// Recovery results travel as string pairs, so callers must turn any counts into text
        /// first.
        /// </summary>
        void PublishRecoveryInfoEvent(IDictionary<string, string> recoveryItemsInfo);
        void PublishUniqueInstall(string dateStr);
        /// <summary>
        /// Times, duration and size are all strings, so callers, not this contract, decide their
        /// format.
        /// </summary>
        void PublishScanPerformance(string scanType, string scanStartTime, string scanStopTime, string duration, string size);
        void PublishFirstRun(string date);
        void PublishDeviceBackupStatus(bool hasSucceeded, string duration, string size);
        /// <summary>
        /// hasBeenCanceled lets a user cancel be reported apart from hasSucceeded.
        /// </summary>
        void PublishIcloudBackupStatus(bool hasSucceeded, bool hasBeenCanceled, string duration, string size);
        void PublishBackupsInfoEvent(int nbOfBackupsInList, int nbOfBackupsInFolder, bool isFaulted);
        void PublishScanSelectedBackupInfoEvent(bool isEncrypted, string manufacturer, string model, string backupSize, string iOsVersion, string iTunesVersion);
        void PublishCloseEvent(ApplicationNames appName);
        void PublishFirstRunPreference(ApplicationNames appName);
        /// <summary>
        /// These lifecycle calls carry no data, apart from the scan type on a failed run.
        /// </summary>
        void RecoveryWrapperInitiating();
        void RecoveryWrapperInitiated();
        void RecoveryWrapperFailedToInit();
        void RecoveryWrapperRunFailed(RecoveryLibWrapper.ScanType scanType);
        void RecoveryWrapperRunWorkerCompleted();
    }
}
