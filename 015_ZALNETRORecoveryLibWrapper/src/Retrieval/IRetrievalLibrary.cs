/*
 * Defines the retrieval-side contract on top of the shared events. It reports query failures,
 * attachment updates and processed contacts, and its GetAllData works from backup and output
 * directories plus a backup source.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using ED.Shared.Data;
using ZALNETRO.Enums.RecoveryLibWrapper;
using ZALNETRO.RecoveryLibWrapper.Recovery;

namespace ZALNETRO.RecoveryLibWrapper.Retrieval
{
    public interface IRetrievalLibrary : ICommonLibrary
    {
        event EventHandler<Message> RetrievedAttachmentUpdated;

        event EventHandler<RecoveryWrapperRunFailedEventArgs> RecoveryWrapperGetQueryFailed;

        event EventHandler<List<Contact>> ContactsProcessed;
        
        /// <summary>
        /// Takes the query file path as an argument, whereas the recovery-side version call takes
        /// none.
        /// </summary>
        Task<string> GetQueryFileVersion(string queryFilePath);

        Task<List<BasicData>> GetAllData(Guid scanId, DirectoryInfo backupDir, DirectoryInfo outputDir, ScanType scanType, string deviceOsVersion, ZALNETRO.Enums.BackupSource backupSource, CancellationToken cancellationToken);
    }
}
