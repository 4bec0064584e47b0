/*
 * Declares the disk-scan contract, which lists drives, returns supported file extensions grouped
 * by content type, and starts or stops a drive scan.
 */
using ZALNETRO.WcfClient.RecoveryDataServiceReference;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZALNETRO.Enums;

namespace ZALNETRO.WcfClient.Contracts
{
    /// <summary>
    /// Disk scan callback contract
    /// </summary>
    public interface IDiskScanService
    {
        Task<IEnumerable<DiskInfo>> GetDrivesAsync();
        Task<KeyValuePair<ContentType, FileExtension[]>[]> GetSupportedExtensionsAsync();
        Task StartDriveScanAsync(ScanDescription scanDescription, FileExtension[] typesToRecover);
        Task StopDriveScanAsync();
    }
}
