/*
 * Defines the contract for a recovery-library wrapper: callers start a run through GetAllData,
 * control it with the pause, resume, cancel and stop methods, and ask for library or query-file
 * versions asynchronously. Progress, extracted items, attachment updates, completion and failures
 * come back only through the declared events.
 */
namespace ZALNETRO.RecoveryLibWrapper
{
    using System;
    using System.IO;
    using System.Threading.Tasks;

    using ZALNETRO.Enums.RecoveryLibWrapper;
    using ZALNETRO.RecoveryLib.Data;
    using ZALNETRO.RecoveryLib.EventArgs;

    public interface IRecoveryLibrary
    {
        event EventHandler<ScanStatusChangedEventArgs> RecoveryLibraryScanStatusChanged;

        event EventHandler<ItemsExtractedEventArgs> WriteDataTypeItems;

        event EventHandler<ItemsExtractedEventArgs> RecoveryLibraryItemsFound;

        event EventHandler RecoveryWrapperFailedToInit;

        /// <summary>
        /// The four run-failure events share RecoveryWrapperRunFailedEventArgs, so one handler can
        /// serve several failure stages.
        /// </summary>
        event EventHandler<RecoveryWrapperRunFailedEventArgs> RecoveryWrapperGetQueryFailed;

        event EventHandler<RecoveryWrapperRunFailedEventArgs> RecoveryWrapperRecoverFailed;

        event EventHandler<RecoveryWrapperRunFailedEventArgs> RecoveryWrapperGetDataFailed;

        event EventHandler<RecoveryWrapperRunFailedEventArgs> RecoveryParsingDataFailed;

        event EventHandler RecoveryWrapperRunWorkerCompleted;
        
        event EventHandler<DatabaseUnreadableEventArgs> DataBaseIsCorruptedOrNotReadable;

        event EventHandler<Message> RecoveryLibraryAttachmentUpdated;

        void PauseScan();

        void ResumeScan();

        void CancelScan();

        void StopScan();

        Task<string> GetRecoveryLibraryVersion();

        Task<string> GetQueryFileVersion(string queryFilePath);

        /// <summary>
        /// GetAllData returns nothing, so callers must subscribe to the events beforehand to
        /// receive its results and errors.
        /// </summary>
        void GetAllData(Guid guid, DirectoryInfo backupDir, DirectoryInfo outputDir, FileInfo signatureFile, ScanType scanType, DeviceOS deviceOs, string deviceOsVersion, bool isBackupFromDevice, string deviceId, string modelName, DirectoryInfo defaultItunesBackupFolderPath, FileInfo queryFile, Enums.BackupSource backupSource);
    }
}
