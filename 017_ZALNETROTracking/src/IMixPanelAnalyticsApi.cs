/*
 * Defines the analytics events that the application, installer and recovery or eraser flows can
 * report, one method per event. Each method returns a Task, so callers may await the send or
 * ignore it. The tracking modules bind this interface to MixPanelAnalyticsApi as a singleton, so
 * all callers share one instance that is already initialised with the token, product name and UID.
 * Values such as times, durations and sizes are passed as preformatted strings, so the caller
 * decides their format.
 */
using ZALNETRO.Enums;
using ZALNETRO.Enums.RecoveryLibWrapper;
using ZALNETRO.Infrastructure.Data;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZALNETRO.Tracking
{
    public interface IMixPanelAnalyticsApi
    {
        /// <summary>
        /// Reports a UI interaction; pageName, controlName and action are free-form strings chosen
        /// by the caller.
        /// </summary>
        Task PublishGUIControlEvent(ApplicationNames applicationName, string pageName, string controlName, string action);
        Task PublishDeviceConnectedEvent(string deviceType, bool isTrusted);
        Task PublishActivatedEvent(bool isFirstActivation, LicenseMode licenseMode, string activationCode);
        /// <summary>
        /// Takes the exception already split into strings, so the caller extracts the message,
        /// source and both stack traces.
        /// </summary>
        Task PublishCrashReport(string message, string source, string stackTrace, string innerExceptionStackTrace);
        Task PublishRecoveryInfoEvent(IDictionary<string, string> recoveryItemsInfo);
        Task PublishScanPerformance(string scanType, string scanStartTime, string scanStopTime, string duration, string size);
        /// <summary>
        /// Reports first-run environment data; the date and the .NET version values are strings,
        /// while the device count is an int.
        /// </summary>
        Task PublishFirstRun(
            string date,
            string cultureName,
            bool wasITunesInstalled,
            bool wasDeviceConnected,
            int numberOfDevicesConnected,
            string dotNetVersions,
            string highestDotNetVersion,
            string availableDisksAndFreeSpace);
        /// <summary>
        /// reason defaults to null, so callers can omit it, as with the other optional reason
        /// parameters in this interface.
        /// </summary>
        Task PublishDeviceBackupStatus(bool hasSucceeded, string duration, string size, long filesDLFromBackupCount, string reason = null);
        Task PublishIcloudBackupStatus(bool hasSucceeded, bool hasBeenCanceled, string duration, string size);
        Task PublishLibMobileException(string error);
        /// <summary>
        /// Events without parameters, like this one, carry no data from the caller.
        /// </summary>
        Task DeviceBackupCanceledByUserOnFirstRun();
        Task PublishBackupsInfoEvent(int nbOfBackupsInList, int nbOfBackupsInFolder, bool isFaulted);
        Task PublishScanSelectedBackupInfoEvent(bool isEncrypted, string manufacturer, string model, string backupSize, string iOsVersion, string iTunesVersion);
        Task PublishCloseEvent(ApplicationNames appName);
        Task RecoveryWrapperFailedToInit();
        /// <summary>
        /// This method and the next three failure events share one signature: scan type, device
        /// model, OS version and the exception message.
        /// </summary>
        Task RecoveryWrapperRunFailed(ScanType scanType, string modelName, string osVersion, string exceptionMessage);
        Task RecoveryParsingDataFailed(ScanType scanType, string modelName, string osVersion, string exceptionMessage);
        Task RecoveryWrapperGetQueryFailed(ScanType scanType, string modelName, string osVersion, string exceptionMessage);
        Task RecoveryWrapperGetDataFailed(ScanType scanType, string modelName, string osVersion, string exceptionMessage);
        Task RecoveryWrapperRunWorkerCompleted();
        Task PublishLanguageChangeEvent(string cultureName, string oldLanguage, string newLanguage);
        Task PublishDiscountStatusEvent(bool tookAdvantageOfDiscount, int iteration);
        Task PublishLibraryFailedToRecover(string libraryVersion, string model, string modelVersion, string failedItem);
        /// <summary>
        /// Both iTunes events take the installation file type, an outcome flag and a reason string.
        /// </summary>
        Task PublishiTunesDownloadProcess(ITunesInstallationFileType iTunesInstallationFileType, bool hasDownloadFinished, string reason);
        Task PublishiTunesInstallationProcess(ITunesInstallationFileType iTunesInstallationFileType, bool hasInstallationBeenASuccess, string reason);
        Task PublishPublishDeviceDisconnectedDuringBackupEvent();
        Task PublishiCloudLoginProcessEvent(bool hasSucceeded, bool is2FaEnabled, string APiError);
        Task PublishiCloud2FALoginProcessEvent(bool hasSucceeded, string APiError);
        Task PublishiCloudMaxLoginAttemptsReachedEvent();
        Task PublishiCloudbackupEvent(bool hasSucceeded, string APiError, int numberOfSnapshotsRetrieved);
        Task PublishiCloudbackupDownloadEvent(bool hasSucceeded, string APiError);
        Task PublishTrustEvent(bool isDeviceTrusted, string reason = null);
        Task PublishInstallerCloseEvent(bool closedDuringProcessRunning, string processStep = null);
        Task PublishInstallInitializedEvent(bool isUpdate, bool isFirstRun);
        Task PublishInstallStartedEvent();
        Task PublishInstallFinishedEvent();
        Task PublishInstallLaunchSoftwareEvent();
        Task PublishInstalliTunesDependencyEvent(bool success, int exitCode, string depName);
        Task PublishInstallDownloadStartedEvent(bool success, string reason = null);
        Task PublishInstallDownloadFinishedEvent(bool success, string duration);
        Task PublishInstallLocationChangedEvent();
        Task PublishInstallStartBtnClickedEvent(bool hasItunesOrMinimalDepInstalledAndRunning);
        Task PublishUninstallInitializedEvent();
        Task PublishDatabaseUnreadableEvent(ScanType scanType, BackupSource backupSource, string errorMessage);
        /// <summary>
        /// Takes the chosen scan types as a List, so the caller supplies the whole selection in one
        /// call.
        /// </summary>
        Task PublishRecoverRestrictionCodeBtnPressed(
            string iosVersion,
            List<ScanType> scantypesChosen);
        Task PublishRecoverRestrictionCodeProcessFinished(
            bool hasSucceeded,
            string reason,
            string iosVersion,
            string scanStartTime,
            string scanStopTime,
            string duration);

        /// <summary>
        /// Pairs each of three driver versions found on the computer with the matching version from
        /// the server, six strings in all.
        /// </summary>
        Task PublishAppleDriversOutdated(
            string bonjourVersionOnComputer,
            string appleMobileDeviceSupportVersionOnComputer,
            string appleApplicationSupportVersionOnComputer,
            string bonjourVersionOnServer,
            string appleMobileDeviceSupportVersionOnServer,
            string appleApplicationSupportVersionOnServer
        );

        Task PublishAppleDriversOutdatedUserAction(bool acceptDownloadiTunes);
        Task PublishRecoveryLibHasCrashed();
        Task IncrementalBackupAboutToStart(int numberOfIncBackupsAvailable);
        /// <summary>
        /// Like PublishRecoveryInfoEvent, this takes item info as string key/value pairs.
        /// </summary>
        Task PublishRetrievalInfoEvent(IDictionary<string, string> retrievalItemsInfo);
        Task PublishEraserFindMyPhoneActivated();
        /// <summary>
        /// Unlike the two info events above, this requires a concrete Dictionary rather than an
        /// IDictionary.
        /// </summary>
        Task PublishEraserProcessCompleted(Dictionary<string, string> listOfDeletedDataInfos);
        Task PublishEraserProcessFailed();
        Task PublishStartEraseProcess();
        Task PublishActivationPopupShownEraser();
        Task PublishUnexpectedRestoreException(string message, int restoreCodeExceptionNumber);
        Task PublishStorageFullWhenRestoreException(string message);
        Task PublishEraseProcessCanceled();
    }
}
