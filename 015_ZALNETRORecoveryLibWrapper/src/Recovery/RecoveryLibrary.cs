using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ED.Shared.Data;
using Ninject.Extensions.Logging;
using ZALNETRO.AppleDevice.Applications;
using ZALNETRO.Enums.RecoveryLibWrapper;

namespace ZALNETRO.RecoveryLibWrapper
{
    /// <summary>
    /// Recovery.IRecoveryLibrary: the deleted rows of one type, from the native library.
    /// </summary>
    public partial class RecoveryLibrary
    {
        /// <summary>
        /// Runs Recover on sThread (the thread Init ran on) and parses GetData; returns the items not
        /// among the retrieved ones (by hash), with ids after theirs. Null when a native call or the
        /// parsing fails, or the scan is cancelled.
        /// </summary>
        public Task<List<BasicData>> GetAllData(Guid scanId, ScanType scanType, string deviceOsVersion, SerialThread sThread,
            List<BasicData> lstRetrievedDataForScanType, List<BasicData> contactsData, CancellationToken cancellationToken) => Task.Run(() =>
        {
            _processRecoverFailed = false;
            _processGetDataFailed = false;
            if (cancellationToken.IsCancellationRequested) return null;
            sThread.Execute(() => Recover(scanType));
            if (_processRecoverFailed)
            {
                RecoveryWrapperRecoverFailed?.Invoke(this, new RecoveryWrapperRunFailedEventArgs(scanType, null, deviceOsVersion, "Call to Recovery library function Recover() crashed"));
                return null;
            }
            var data = GetData();
            if (_processGetDataFailed)
            {
                RecoveryWrapperGetDataFailed?.Invoke(this, new RecoveryWrapperRunFailedEventArgs(scanType, null, deviceOsVersion, "Call to Recovery library function GetData() crashed"));
                return null;
            }
            var retrieved = lstRetrievedDataForScanType ?? new List<BasicData>();
            List<BasicData> recovered;
            try
            {
                recovered = ParseRecoveredData(scanType, data, retrieved, contactsData ?? new List<BasicData>());
            }
            catch (Exception e)
            {
                _logger.ErrorException($"json Parsing failed for datatype {scanType}", e);
                RecoveryParsingDataFailed?.Invoke(this, new RecoveryWrapperRunFailedEventArgs(scanType, null, deviceOsVersion, e.Message));
                return null;
            }
            RecoveryWrapperRunWorkerCompleted?.Invoke(this, EventArgs.Empty);
            return cancellationToken.IsCancellationRequested ? null : DoFiltering(scanType, recovered, retrieved);
        });
    }
}

namespace ZALNETRO.RecoveryLibWrapper.Recovery
{
    /// <summary>RecoveryLibrary as the recovery library, an instance of its own.</summary>
    public class RecoveryLibrary : RecoveryLibWrapper.RecoveryLibrary
    {
        public RecoveryLibrary(ILogger logger, IAppleApplicationUtils appleApplicationUtils) : base(logger, appleApplicationUtils)
        {
        }
    }
}
