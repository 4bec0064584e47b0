namespace ZALNETRO.WcfClient.Contracts
{
    using ZALNETRO.WcfClient.RecoveryDataServiceReference;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using System.IO;
    using System.Threading;
    using ZALNETRO.Enums;

    /// <summary>
    /// Defines actions related to available sources (iCloud, device, saved scans, etc.)
    /// </summary>
    public interface IRecoverySourcesService
    {
        #region Device Service

        /// <summary>
        /// Tries passing initial screen on android device
        /// </summary>
        /// <param name="deviceType">Device's type <see cref="ZALNETRO.Enums.DeviceType"/></param>
        /// <param name="deviceUdid">Device's UDID</param>
        /// <exception cref="System.ServiceModel.FaultException{RecoveryFault}">Consent failing happened</exception>
        Task<bool> TryPassConsentScreen(DeviceType deviceType, string deviceUdid);

        #endregion

        #region iCloud Service

        /// <summary>
        /// Tries iCloud authentication
        /// </summary>
        /// <param name="appleId">iCloud's account</param>
        /// <param name="password">iCloud's password</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <returns>Returns true if authentication succeed and false otherwise</returns>
        /// <exception cref="System.ServiceModel.FaultException{RecoveryFault}">Authentication error</exception>
        Task<bool> TryIcloudAuthentication(string appleId, string password, CancellationToken cancellationToken);

        /// <summary>
        /// Gets iCloud's backups
        /// </summary>
        /// <param name="appleId">iCloud's account</param>
        /// <param name="password">iCloud's password</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <returns>Returns list of iCloud's backups</returns>
        /// <exception cref="System.ServiceModel.FaultException{RecoveryFault}">Loading error</exception>
        Task<IEnumerable<AppleBackupInfo>> GetIcloudBackups(string appleId, string password, CancellationToken cancellationToken);

        /// <summary>
        /// Dowmloads iCloud's backup
        /// </summary>
        /// <param name="appleId">iCloud's account</param>
        /// <param name="password">iCloud's password</param>
        /// <param name="backupUdid">Device's backup UDID</param>
        /// <param name="icloudVersion">iCloud's version</param>
        /// <param name="downloadPath">Path where it will be downloaded</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <exception cref="System.ServiceModel.FaultException{RecoveryFault}">Loading error</exception>
        Task<DirectoryInfo> DownloadIcloudBackup(string appleId, string password, string backupUdid, IcloudVersion icloudVersion, DirectoryInfo downloadPath, CancellationToken cancellationToken);

        #endregion

        #region Itunes Service

        /// <summary>
        /// Validates device passcode
        /// </summary>
        /// <param name="deviceUdid">Device UDID</param>
        /// <param name="passcode">Device passcode</param>
        /// <param name="deviceType">Device's type <see cref="ZALNETRO.Enums.DeviceType"/></param>
        /// <returns>Returns true if device's passcode is valid and false otherwise</returns>
        /// <exception cref="System.ServiceModel.FaultException{RecoveryFault}">Validating error</exception>
        Task<bool> ValidateDevicePasscode(string deviceUdid, string passcode, DeviceType deviceType);

        /// <summary>
        /// Validates itunes backup passcode
        /// </summary>
        /// <param name="backupFolder">Backup folder location</param>
        /// <param name="passcode">Itunes passcode</param>
        /// <returns>Returns true if passcode is valid and false otherwise</returns>
        /// <exception cref="System.ServiceModel.FaultException{RecoveryFault}">Validating error</exception>
        Task<bool> ValidateItunesPasscode(DirectoryInfo backupFolder, string passcode);

        /// <summary>
        /// Checks if user has root access for android device
        /// </summary>
        /// <param name="deviceType">Device type <see cref="ZALNETRO.Enums.DeviceType"/></param>
        /// <param name="deviceUdid">Device UDID</param>
        /// <returns>Returns true if user has root access and false otherwise</returns>
        /// <exception cref="System.ServiceModel.FaultException{RecoveryFault}">Checking error</exception>
        Task<bool> CheckRootAccess(DeviceType deviceType, string deviceUdid);

        /// <summary>
        /// Checks if device's backup is encrypted in Itunes
        /// </summary>
        /// <param name="deviceUdid">Device's UDID</param>
        /// <returns>Returns true is backup is encrypted and false otherwise</returns>
        /// <exception cref="System.ServiceModel.FaultException{RecoveryFault}">Checking error</exception>
        Task<bool> QueryIphoneBackupEncrypted(string deviceUdid);

        /// <summary>
        /// Checks if Itunes backup is encrypted
        /// </summary>
        /// <param name="backupFolder">Backup folder location</param>
        /// <returns>Returns true if encrypted and false otherwise</returns>
        /// <exception cref="System.ServiceModel.FaultException{RecoveryFault}">Checking error</exception>
        Task<bool> QueryItunesBackupEncrypted(DirectoryInfo backupFolder);

        /// <summary>
        /// Checks if Itunes is installed
        /// </summary>
        /// <returns>Returns true if Itunes is installed and false otherwise</returns>
        /// <exception cref="System.ServiceModel.FaultException{RecoveryFault}">Checking error</exception>
        Task<bool> QueryItunesInstalled();

        /// <summary>
        /// Query current installed Itunes version
        /// </summary>
        /// <returns>Returns version string</returns>
        /// <exception cref="System.ServiceModel.FaultException{RecoveryFault}">Loading error</exception>
        Task<string> QueryInstalledItunesVersion();

        /// <summary>
        /// Downloads device's backup
        /// </summary>
        /// <param name="deviceUdid">Device's UDID</param>
        /// <param name="deviceType">Device's type <see cref="ZALNETRO.Enums.DeviceType"/></param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <returns>Returns path to downloaded backup</returns>
        /// <exception cref="System.ServiceModel.FaultException{RecoveryFault}">Backup download error</exception>
        Task<DirectoryInfo> DownloadDeviceBackup(string deviceUdid, DeviceType deviceType, CancellationToken cancellationToken);

        /// <summary>
        /// Decrypts Itunes backup
        /// </summary>
        /// <param name="backupFolder">Backup folder location</param>
        /// <param name="passcode">Backup passcode</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <returns>Returns backup folder after decryption</returns>
        /// <exception cref="System.ServiceModel.FaultException{RecoveryFault}">Backup decryption error</exception>
        Task<DirectoryInfo> DecryptIphoneBackup(DirectoryInfo backupFolder, string passcode, CancellationToken cancellationToken);

        #endregion

        #region Common Service

        /// <summary>
        /// Loads scan description from offline data
        /// </summary>
        /// <param name="downloadPath">Offline data path</param>
        /// <returns>Returns instance of scan description <see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/></returns>
        /// <exception cref="System.ServiceModel.FaultException{RecoveryFault}">Scan description loading error</exception>
        Task<ScanDescription> LoadScanDescription(DirectoryInfo downloadPath);

        /// <summary>
        /// Gets all saved scans
        /// </summary>
        /// <param name="deviceType">Device's type of searching</param>
        /// <param name="backupSource">Backup's source of searching</param>
        /// <returns>Returns list of <see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/> objects</returns>
        /// <exception cref="System.ServiceModel.FaultException{RecoveryFault}">Loading error</exception>
        Task<IList<ScanDescription>> ListSavedScansAsync(DeviceType deviceType, BackupSource backupSource);

        /// <summary>
        /// Lists all available app backup manifests
        /// </summary>
        /// <param name="deviceType">Device's type of searching</param>
        /// <param name="itunesPath">Path to local itunes folder</param>
        /// <returns>Returns list of <see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/> objects</returns>
        /// <exception cref="System.ServiceModel.FaultException{RecoveryFault}">Loading error</exception>
        Task<IList<ScanDescription>> ListAppBackupManifests(DeviceType deviceType, DirectoryInfo itunesPath);

        /// <summary>
        /// Lists all available cloud backup manifests
        /// </summary>
        /// <param name="deviceType">Device's type of searching</param>
        /// <returns>Returns list of <see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/> objects</returns>
        /// <exception cref="System.ServiceModel.FaultException{RecoveryFault}">Loading error</exception>
        Task<IList<ScanDescription>> ListCloudBackupManifests(DeviceType deviceType);

        /// <summary>
        /// Adds scan to the list of saved scans
        /// </summary>
        /// <param name="scanDescription">Instance of scan <see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/></param>
        /// <param name="backupLocation">Backup's location</param>
        /// <exception cref="System.ServiceModel.FaultException{RecoveryFault}">Saving error</exception>
        Task AddSavedScan(ScanDescription scanDescription, DirectoryInfo backupLocation);

        /// <summary>
        /// Adds application backup manifests
        /// </summary>
        /// <param name="backupLocation">Backup's location</param>
        /// <param name="deviceType">Backup's <see cref="ZALNETRO.Enums.DeviceType"/></param>
        /// <exception cref="System.ServiceModel.FaultException{RecoveryFault}">Saving error</exception>
        Task AddAppBackupManifest(DirectoryInfo backupLocation, DeviceType deviceType);

        /// <summary>
        /// Adds cloud backup manifests
        /// </summary>
        /// <param name="backupLocation">Backup's location</param>
        /// <param name="deviceType">Backup's <see cref="ZALNETRO.Enums.DeviceType"/></param>
        /// <exception cref="System.ServiceModel.FaultException{RecoveryFault}">Saving error</exception>
        Task AddCloudBackupManifest(DirectoryInfo backupLocation, DeviceType deviceType);

        /// <summary>
        /// Deletes backup located at specified folder
        /// </summary>
        /// <param name="backupLocation">Folder's location</param>
        /// <exception cref="System.ServiceModel.FaultException{RecoveryFault}">Deleting error</exception>
        Task DeleteBackupDataAsync(DirectoryInfo backupLocation);

        /// <summary>
        /// Deletes scan from tables, specified by it's Guid
        /// </summary>
        /// <param name="scanGuid">Scan's Guid</param>
        /// <exception cref="System.ServiceModel.FaultException{RecoveryFault}">Deleting error</exception>
        Task DeleteSavedScan(Guid scanGuid);

        /// <summary>
        /// Deletes icloud backup from tables, specified by it's Guid
        /// </summary>
        /// <param name="backupGuid">iCloud backup's Guid</param>
        /// <exception cref="System.ServiceModel.FaultException{RecoveryFault}">Deleting error</exception>
        Task DeleteCloudBackup(Guid backupGuid);

        /// <summary>
        /// Gets backups sizes
        /// </summary>
        /// <param name="deviceType">Device's type <see cref="ZALNETRO.Enums.DeviceType"/></param>
        /// <param name="scanIds">Conatins descriptions of scan id's to which size has to be checked </param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <returns>Returns list of sizes</returns>
        /// <exception cref="System.ServiceModel.FaultException{RecoveryFault}">Loading error</exception>
        Task<IList<AppBackupSize>> GetAppBackupsSizes(DeviceType deviceType, Guid[] scanIds, CancellationToken cancellationToken);

        #endregion
    }
}
