/*
 * Fetches the list of drives and the supported file extensions from an IDiskScan service, and
 * starts or stops a drive scan. Each call goes over one WCF channel wrapper, which the constructor
 * creates and every method shares. Each method passes the wrapper selectors for the contract's
 * Begin and End operations and gets back a Task.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZALNETRO.Enums;
using ZALNETRO.WcfClient.Contracts;
using ZALNETRO.WcfClient.RecoveryDataServiceReference;
using ZALNETRO.WcfClient.Utils;
using Ninject.Extensions.Logging;

namespace ZALNETRO.WcfClient.Services
{
    public class DiskScanService : BaseService, IDiskScanService
    {
        private readonly WcfClientChannel<IDiskScan> _clientProxy;

        public DiskScanService(ILogger logger) :
            base(logger)
        {
            _clientProxy = new WcfClientChannel<IDiskScan>();
        }

        /// <summary>
        /// The result is awaited only so the DiskInfo array can be returned as the IEnumerable the
        /// interface declares. The other methods return the wrapper's task directly.
        /// </summary>
        public async Task<IEnumerable<DiskInfo>> GetDrivesAsync()
        {
            var result = await _clientProxy
                .InvokeAsync<DiskInfo[]>(channel => channel.BeginGetDrives, channel => channel.EndGetDrives);
            return result;
        }

        public Task<KeyValuePair<ContentType, FileExtension[]>[]> GetSupportedExtensionsAsync()
        {
            return _clientProxy
                .InvokeAsync<KeyValuePair<ContentType, FileExtension[]>[]>(channel => channel.BeginGetSupportedExtensions, channel => channel.EndGetSupportedExtensions);
        }

        /// <summary>
        /// The scan description and extension array go to the Begin operation as given. Nothing
        /// here checks them for null or empty.
        /// </summary>
        public Task StartDriveScanAsync(ScanDescription scanDescription, FileExtension[] typesToRecover)
        {
            return _clientProxy
                .InvokeAsync(channel => channel.BeginStartDriveScan, channel => channel.EndStartDriveScan, scanDescription, typesToRecover);
        }

        public Task StopDriveScanAsync()
        {
            return _clientProxy
                .InvokeAsync(channel => channel.BeginStopDriveScan, channel => channel.EndStopDriveScan);
        }
    }
}
