using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using ZALNETRO.Enums;
using ZALNETRO.WcfClient.Contracts;
using ZALNETRO.WcfClient.RecoveryDataServiceReference;
using ZALNETRO.WcfClient.Utils;
using Ninject.Extensions.Logging;

namespace ZALNETRO.WcfClient.Services
{
    /// <summary>
    /// Client-side wrapper over the duplex IRecoverySources contract; progress comes back through
    /// the callback. Long operations take a token: cancelling it sends CancelRecoverySourcesOperation
    /// with the operation's guid.
    /// </summary>
    public class RecoverySourcesService : BaseService, IRecoverySourcesService
    {
        private readonly DuplexWcfClientChannel<IRecoverySources> _clientProxy;

        public RecoverySourcesService(ILogger logger, IRecoverySourcesCallback callback)
            : base(logger)
        {
            _clientProxy = new DuplexWcfClientChannel<IRecoverySources>(callback);
        }

        public Task<bool> TryPassConsentScreen(DeviceType deviceType, string deviceUdid)
        {
            return _clientProxy.InvokeAsync<DeviceType, string, bool>(c => c.BeginTryPassConsentScreen, c => c.EndTryPassConsentScreen, deviceType, deviceUdid);
        }

        public Task<bool> TryIcloudAuthentication(string appleId, string password, CancellationToken cancellationToken)
        {
            var request = new IcloudRequest { AppleId = appleId, Password = password };
            return _clientProxy.InvokeAsync<IcloudRequest, bool>(c => c.BeginTryAuthenticate, c => c.EndTryAuthenticate, c => c.CancelRecoverySourcesOperation, request, cancellationToken);
        }

        public Task<IEnumerable<AppleBackupInfo>> GetIcloudBackups(string appleId, string password, CancellationToken cancellationToken)
        {
            var request = new IcloudRequest { AppleId = appleId, Password = password };
            return _clientProxy.InvokeAsync<IcloudRequest, IEnumerable<AppleBackupInfo>>(c => c.BeginGetIcloudBackups, c => c.EndGetIcloudBackups, c => c.CancelRecoverySourcesOperation, request, cancellationToken);
        }

        public Task<DirectoryInfo> DownloadIcloudBackup(string appleId, string password, string backupUdid, IcloudVersion icloudVersion, DirectoryInfo downloadPath, CancellationToken cancellationToken)
        {
            var request = new IcloudOperationRequest { AppleId = appleId, Password = password, BackupUdid = backupUdid, IcloudVersion = icloudVersion, DownloadPath = downloadPath };
            return _clientProxy.InvokeAsync<IcloudOperationRequest, DirectoryInfo>(c => c.BeginDownloadIcloudBackup, c => c.EndDownloadIcloudBackup, c => c.CancelRecoverySourcesOperation, request, cancellationToken);
        }

        public Task<bool> ValidateDevicePasscode(string deviceUdid, string passcode, DeviceType deviceType)
        {
            var request = new IdeviceDecryptOperationRequest { DeviceUdid = deviceUdid, Passcode = passcode, DeviceType = deviceType };
            return _clientProxy.InvokeAsync<IdeviceDecryptOperationRequest, bool>(c => c.BeginValidateDevicePasscode, c => c.EndValidateDevicePasscode, request);
        }

        public Task<bool> ValidateItunesPasscode(DirectoryInfo backupFolder, string passcode)
        {
            var request = new IdeviceDecryptOperationRequest { BackupFolder = backupFolder, Passcode = passcode };
            return _clientProxy.InvokeAsync<IdeviceDecryptOperationRequest, bool>(c => c.BeginValidateItunesPasscode, c => c.EndValidateItunesPasscode, request);
        }

        public Task<bool> CheckRootAccess(DeviceType deviceType, string deviceUdid)
        {
            return _clientProxy.InvokeAsync<DeviceType, string, bool>(c => c.BeginCheckRootAccess, c => c.EndCheckRootAccess, deviceType, deviceUdid);
        }

        public Task<bool> QueryIphoneBackupEncrypted(string deviceUdid)
        {
            var request = new IdeviceOperationRequest { DeviceUdid = deviceUdid };
            return _clientProxy.InvokeAsync<IdeviceOperationRequest, bool>(c => c.BeginQueryIphoneBackupEncrypted, c => c.EndQueryIphoneBackupEncrypted, request);
        }

        public Task<bool> QueryItunesBackupEncrypted(DirectoryInfo backupFolder)
        {
            var request = new IdeviceDecryptOperationRequest { BackupFolder = backupFolder };
            return _clientProxy.InvokeAsync<IdeviceDecryptOperationRequest, bool>(c => c.BeginQueryItunesBackupEncrypted, c => c.EndQueryItunesBackupEncrypted, request);
        }

        public Task<bool> QueryItunesInstalled()
        {
            return _clientProxy.InvokeAsync<bool>(c => c.BeginQueryItunesInstalled, c => c.EndQueryItunesInstalled);
        }

        public Task<string> QueryInstalledItunesVersion()
        {
            return _clientProxy.InvokeAsync<string>(c => c.BeginQueryInstalledItunesVersion, c => c.EndQueryInstalledItunesVersion);
        }

        public Task<DirectoryInfo> DownloadDeviceBackup(string deviceUdid, DeviceType deviceType, CancellationToken cancellationToken)
        {
            var request = new IdeviceOperationRequest { DeviceUdid = deviceUdid, DeviceType = deviceType };
            return _clientProxy.InvokeAsync<IdeviceOperationRequest, DirectoryInfo>(c => c.BeginDownloadBackup, c => c.EndDownloadBackup, c => c.CancelRecoverySourcesOperation, request, cancellationToken);
        }

        public Task<DirectoryInfo> DecryptIphoneBackup(DirectoryInfo backupFolder, string passcode, CancellationToken cancellationToken)
        {
            var request = new IdeviceDecryptOperationRequest { BackupFolder = backupFolder, Passcode = passcode };
            return _clientProxy.InvokeAsync<IdeviceDecryptOperationRequest, DirectoryInfo>(c => c.BeginDecryptIphoneBackup, c => c.EndDecryptIphoneBackup, c => c.CancelRecoverySourcesOperation, request, cancellationToken);
        }

        public Task<ScanDescription> LoadScanDescription(DirectoryInfo downloadPath)
        {
            return _clientProxy.InvokeAsync<DirectoryInfo, ScanDescription>(c => c.BeginLoadScanDescription, c => c.EndLoadScanDescription, downloadPath);
        }

        public Task<IList<ScanDescription>> ListSavedScansAsync(DeviceType deviceType, BackupSource backupSource)
        {
            return _clientProxy.InvokeAsync<DeviceType, BackupSource, IList<ScanDescription>>(c => c.BeginListSavedScans, c => c.EndListSavedScans, deviceType, backupSource);
        }

        public Task<IList<ScanDescription>> ListAppBackupManifests(DeviceType deviceType, DirectoryInfo itunesPath)
        {
            return _clientProxy.InvokeAsync<DeviceType, DirectoryInfo, IList<ScanDescription>>(c => c.BeginListAppBackupManifests, c => c.EndListAppBackupManifests, deviceType, itunesPath);
        }

        public Task<IList<ScanDescription>> ListCloudBackupManifests(DeviceType deviceType)
        {
            return _clientProxy.InvokeAsync<DeviceType, IList<ScanDescription>>(c => c.BeginListCloudBackupManifests, c => c.EndListCloudBackupManifests, deviceType);
        }

        public Task AddSavedScan(ScanDescription scanDescription, DirectoryInfo backupLocation)
        {
            return _clientProxy.InvokeAsync(c => c.BeginAddSavedScan, c => c.EndAddSavedScan, scanDescription, backupLocation);
        }

        public Task AddAppBackupManifest(DirectoryInfo backupLocation, DeviceType deviceType)
        {
            return _clientProxy.InvokeAsync(c => c.BeginAddAppBackupManifest, c => c.EndAddAppBackupManifest, backupLocation, deviceType);
        }

        public Task AddCloudBackupManifest(DirectoryInfo backupLocation, DeviceType deviceType)
        {
            return _clientProxy.InvokeAsync(c => c.BeginAddCloudBackup, c => c.EndAddCloudBackup, backupLocation, deviceType);
        }

        public Task DeleteBackupDataAsync(DirectoryInfo backupLocation)
        {
            return _clientProxy.InvokeAsync(c => c.BeginDeleteBackupData, c => c.EndDeleteBackupData, backupLocation);
        }

        public Task DeleteSavedScan(Guid scanGuid)
        {
            return _clientProxy.InvokeAsync(c => c.BeginDeleteSavedScan, c => c.EndDeleteSavedScan, scanGuid);
        }

        public Task DeleteCloudBackup(Guid backupGuid)
        {
            return _clientProxy.InvokeAsync(c => c.BeginDeleteCloudBackup, c => c.EndDeleteCloudBackup, backupGuid);
        }

        public Task<IList<AppBackupSize>> GetAppBackupsSizes(DeviceType deviceType, Guid[] scanIds, CancellationToken cancellationToken)
        {
            var request = new GetBackupSizeRequest { DeviceType = deviceType, ScanIds = scanIds };
            return _clientProxy.InvokeAsync<GetBackupSizeRequest, IList<AppBackupSize>>(c => c.BeginGetAppBackupsSizes, c => c.EndGetAppBackupsSizes, c => c.CancelRecoverySourcesOperation, request, cancellationToken);
        }
    }
}
