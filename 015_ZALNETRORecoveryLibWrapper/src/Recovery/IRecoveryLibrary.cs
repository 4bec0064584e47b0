/*
 * Defines the recovery-side contract on top of the shared item and status events. It reports
 * recover, get-data and parsing failures through one event-args type, signals completion with no
 * data, and forwards attachment messages.
 */
using ED.Shared.Data;
using ZALNETRO.Enums.RecoveryLibWrapper;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace ZALNETRO.RecoveryLibWrapper.Recovery
{
    public interface IRecoveryLibrary : ICommonLibrary
    {
        event EventHandler<RecoveryWrapperRunFailedEventArgs> RecoveryWrapperRecoverFailed;

        event EventHandler<RecoveryWrapperRunFailedEventArgs> RecoveryWrapperGetDataFailed;

        event EventHandler<RecoveryWrapperRunFailedEventArgs> RecoveryParsingDataFailed;

        event EventHandler            RecoveryWrapperRunWorkerCompleted;

        event EventHandler<Message> RecoveryLibraryAttachmentUpdated;

        Task<string> GetRecoveryLibraryVersion();

        /// <summary>
        /// Takes earlier retrieved data and contacts as inputs, together with a SerialThread, and
        /// returns the gathered items asynchronously.
        /// </summary>
        Task<List<BasicData>> GetAllData(Guid scanId, ScanType scanType, string deviceOsVersion, SerialThread sThread, List<BasicData> lstRetrievedDataForScanType, List<BasicData> contactsData, CancellationToken cancellationToken);
    }
}
