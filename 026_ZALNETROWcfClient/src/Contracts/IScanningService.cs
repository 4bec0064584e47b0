namespace ZALNETRO.WcfClient.Contracts
{
    using ZALNETRO.WcfClient.RecoveryDataServiceReference;
    using System;
    using System.Threading.Tasks;
    using System.IO;
    
    /// <summary>
    /// Defines actions related to device scanning
    /// </summary>
    public interface IScanningService
    {
        /// <summary>
        /// Starts scan
        /// </summary>
        /// <param name="backupLocation">Device or iCloud folder</param>
        /// <param name="scanDescription">Instance of scan description (<see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/>)</param>
        Task<Guid> StartScan(ScanDescription scanDescription, DirectoryInfo backupLocation);

        /// <summary>
        /// Cancels scan
        /// </summary>
        Task CancelScan();

        /// <summary>
        /// Pauses scan
        /// </summary>
        Task PauseScan();

        /// <summary>
        /// Resumes scan
        /// </summary>
        Task ResumeScan();

        /// <summary>
        /// Gets scan status <see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.RecoveryProgress"/>
        /// </summary>
        /// <returns>Returns scan status as byte</returns>
        Task<byte> GetScanStatus();

        /// <summary>
        /// Refresh scan data with given scan description (<see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/>)
        /// </summary>
        /// <param name="scanDescription">Instance of scan description (<see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/>)</param>
        Task RefreshScanDescription(ScanDescription scanDescription);

        /// <summary>
        /// Scans next session and collect data from scan description instance <see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/>
        /// </summary>
        Task ScanNextPart();
    }
}
