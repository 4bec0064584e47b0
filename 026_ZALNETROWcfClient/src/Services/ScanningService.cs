/*
 * Drives a remote scan over WCF through an IScanning channel. StartScan sends the scan description
 * and backup folder and returns the Guid the service produces. The other methods pause, resume,
 * cancel, poll status, refresh the description or move on to the next part. Each method only
 * passes its Begin/End pair to the shared WcfClientChannel, and this client keeps no state that
 * checks the order of these calls.
 */
using System;
using System.IO;
using System.ServiceModel;
using System.Threading.Tasks;
using ZALNETRO.WcfClient.Contracts;
using ZALNETRO.WcfClient.RecoveryDataServiceReference;
using ZALNETRO.WcfClient.Utils;
using Ninject.Extensions.Logging;

namespace ZALNETRO.WcfClient.Services
{
    public class ScanningService : BaseService, IScanningService
    {
        private readonly WcfClientChannel<IScanning> _clientProxy;

        public ScanningService(ILogger logger) : base(logger)
        {
            _clientProxy = new WcfClientChannel<IScanning>();
        }

        public Task<Guid> StartScan(ScanDescription scanDescription, DirectoryInfo backupLocation)
        {
            // The DirectoryInfo goes to the service as an argument unchanged, and the task's
            // result is whatever EndStartScan returns.
            return _clientProxy.InvokeAsync<ScanDescription, DirectoryInfo, Guid>(channel => channel.BeginStartScan,
                                            channel => channel.EndStartScan,
                                            scanDescription, backupLocation);
        }

        public Task PauseScan()
        {
            return _clientProxy.InvokeAsync(channel => channel.BeginPauseScan,
                                            channel => channel.EndPauseScan);
        }

        public Task ResumeScan()
        {
            return _clientProxy.InvokeAsync(channel => channel.BeginResumeScan,
                                            channel => channel.EndResumeScan);
        }

        public Task CancelScan()
        {
            return _clientProxy.InvokeAsync(channel => channel.BeginCancelScan,
                                            channel => channel.EndCancelScan);
        }

        /// <summary>
        /// Status arrives as a raw byte, and this client does not map it to any named value.
        /// </summary>
        public Task<byte> GetScanStatus()
        {
            return _clientProxy.InvokeAsync<byte>(channel => channel.BeginGetScanStatus,
                                            channel => channel.EndGetScanStatus);
        }

        public Task RefreshScanDescription(ScanDescription scanDescription)
        {
            return _clientProxy.InvokeAsync(channel => channel.BeginRefreshScanDescription,
                                            channel => channel.EndRefreshScanDescription,
                                            scanDescription);
        }

        /// <summary>
        /// This call carries no arguments, and nothing in this client tracks which part comes next.
        /// </summary>
        public Task ScanNextPart()
        {
            return _clientProxy.InvokeAsync(channel => channel.BeginScanNextPart,
                                            channel => channel.EndScanNextPart);
        }
    }
}
