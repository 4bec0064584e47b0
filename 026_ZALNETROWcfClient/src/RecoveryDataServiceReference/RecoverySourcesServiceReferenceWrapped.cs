namespace ZALNETRO.WcfClient.RecoveryDataServiceReference {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="RecoveryDataServiceReference.IRecoverySources", CallbackContract=typeof(IRecoverySourcesCallback))]
    public interface IRecoverySources {
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRecoverySources/LoadScanDescription", ReplyAction="http://tempuri.org/IRecoverySources/LoadScanDescriptionResponse")]
        ScanDescription LoadScanDescription(System.IO.DirectoryInfo downloadPath);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IRecoverySources/LoadScanDescription", ReplyAction="http://tempuri.org/IRecoverySources/LoadScanDescriptionResponse")]
        System.IAsyncResult BeginLoadScanDescription(System.IO.DirectoryInfo downloadPath, System.AsyncCallback callback, object asyncState);
        
        ScanDescription EndLoadScanDescription(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRecoverySources/ListSavedScans", ReplyAction="http://tempuri.org/IRecoverySources/ListSavedScansResponse")]
        ScanDescription[] ListSavedScans(ZALNETRO.Enums.DeviceType deviceType, ZALNETRO.Enums.BackupSource backupSource);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IRecoverySources/ListSavedScans", ReplyAction="http://tempuri.org/IRecoverySources/ListSavedScansResponse")]
        System.IAsyncResult BeginListSavedScans(ZALNETRO.Enums.DeviceType deviceType, ZALNETRO.Enums.BackupSource backupSource, System.AsyncCallback callback, object asyncState);
        
        ScanDescription[] EndListSavedScans(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRecoverySources/ListAppBackupManifests", ReplyAction="http://tempuri.org/IRecoverySources/ListAppBackupManifestsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RecoveryError), Action="http://tempuri.org/IRecoverySources/ListAppBackupManifestsRecoveryErrorFault", Name="RecoveryError", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions")]
        ScanDescription[] ListAppBackupManifests(ZALNETRO.Enums.DeviceType deviceType, System.IO.DirectoryInfo itunesPath);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IRecoverySources/ListAppBackupManifests", ReplyAction="http://tempuri.org/IRecoverySources/ListAppBackupManifestsResponse")]
        System.IAsyncResult BeginListAppBackupManifests(ZALNETRO.Enums.DeviceType deviceType, System.IO.DirectoryInfo itunesPath, System.AsyncCallback callback, object asyncState);
        
        ScanDescription[] EndListAppBackupManifests(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRecoverySources/ListCloudBackupManifests", ReplyAction="http://tempuri.org/IRecoverySources/ListCloudBackupManifestsResponse")]
        ScanDescription[] ListCloudBackupManifests(ZALNETRO.Enums.DeviceType deviceType);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IRecoverySources/ListCloudBackupManifests", ReplyAction="http://tempuri.org/IRecoverySources/ListCloudBackupManifestsResponse")]
        System.IAsyncResult BeginListCloudBackupManifests(ZALNETRO.Enums.DeviceType deviceType, System.AsyncCallback callback, object asyncState);
        
        ScanDescription[] EndListCloudBackupManifests(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRecoverySources/AddSavedScan", ReplyAction="http://tempuri.org/IRecoverySources/AddSavedScanResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(FileNotFound), Action="http://tempuri.org/IRecoverySources/AddSavedScanFileNotFoundFault", Name="FileNotFound", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions")]
        void AddSavedScan(ScanDescription scanDescription, System.IO.DirectoryInfo backupLocation);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IRecoverySources/AddSavedScan", ReplyAction="http://tempuri.org/IRecoverySources/AddSavedScanResponse")]
        System.IAsyncResult BeginAddSavedScan(ScanDescription scanDescription, System.IO.DirectoryInfo backupLocation, System.AsyncCallback callback, object asyncState);
        
        void EndAddSavedScan(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRecoverySources/AddAppBackupManifest", ReplyAction="http://tempuri.org/IRecoverySources/AddAppBackupManifestResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(FileNotFound), Action="http://tempuri.org/IRecoverySources/AddAppBackupManifestFileNotFoundFault", Name="FileNotFound", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions")]
        [System.ServiceModel.FaultContractAttribute(typeof(NotBackup), Action="http://tempuri.org/IRecoverySources/AddAppBackupManifestNotBackupFault", Name="NotBackup", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions")]
        void AddAppBackupManifest(System.IO.DirectoryInfo backupLocation, ZALNETRO.Enums.DeviceType deviceType);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IRecoverySources/AddAppBackupManifest", ReplyAction="http://tempuri.org/IRecoverySources/AddAppBackupManifestResponse")]
        System.IAsyncResult BeginAddAppBackupManifest(System.IO.DirectoryInfo backupLocation, ZALNETRO.Enums.DeviceType deviceType, System.AsyncCallback callback, object asyncState);
        
        void EndAddAppBackupManifest(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRecoverySources/AddCloudBackup", ReplyAction="http://tempuri.org/IRecoverySources/AddCloudBackupResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(FileNotFound), Action="http://tempuri.org/IRecoverySources/AddCloudBackupFileNotFoundFault", Name="FileNotFound", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions")]
        [System.ServiceModel.FaultContractAttribute(typeof(NotBackup), Action="http://tempuri.org/IRecoverySources/AddCloudBackupNotBackupFault", Name="NotBackup", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions")]
        void AddCloudBackup(System.IO.DirectoryInfo backupLocation, ZALNETRO.Enums.DeviceType deviceType);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IRecoverySources/AddCloudBackup", ReplyAction="http://tempuri.org/IRecoverySources/AddCloudBackupResponse")]
        System.IAsyncResult BeginAddCloudBackup(System.IO.DirectoryInfo backupLocation, ZALNETRO.Enums.DeviceType deviceType, System.AsyncCallback callback, object asyncState);
        
        void EndAddCloudBackup(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRecoverySources/DeleteSavedScan", ReplyAction="http://tempuri.org/IRecoverySources/DeleteSavedScanResponse")]
        void DeleteSavedScan(System.Guid scanGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IRecoverySources/DeleteSavedScan", ReplyAction="http://tempuri.org/IRecoverySources/DeleteSavedScanResponse")]
        System.IAsyncResult BeginDeleteSavedScan(System.Guid scanGuid, System.AsyncCallback callback, object asyncState);
        
        void EndDeleteSavedScan(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRecoverySources/DeleteCloudBackup", ReplyAction="http://tempuri.org/IRecoverySources/DeleteCloudBackupResponse")]
        void DeleteCloudBackup(System.Guid backupGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IRecoverySources/DeleteCloudBackup", ReplyAction="http://tempuri.org/IRecoverySources/DeleteCloudBackupResponse")]
        System.IAsyncResult BeginDeleteCloudBackup(System.Guid backupGuid, System.AsyncCallback callback, object asyncState);
        
        void EndDeleteCloudBackup(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRecoverySources/TryPassConsentScreen", ReplyAction="http://tempuri.org/IRecoverySources/TryPassConsentScreenResponse")]
        bool TryPassConsentScreen(ZALNETRO.Enums.DeviceType deviceType, string deviceUdid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IRecoverySources/TryPassConsentScreen", ReplyAction="http://tempuri.org/IRecoverySources/TryPassConsentScreenResponse")]
        System.IAsyncResult BeginTryPassConsentScreen(ZALNETRO.Enums.DeviceType deviceType, string deviceUdid, System.AsyncCallback callback, object asyncState);
        
        bool EndTryPassConsentScreen(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRecoverySources/QueryItunesInstalled", ReplyAction="http://tempuri.org/IRecoverySources/QueryItunesInstalledResponse")]
        bool QueryItunesInstalled();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IRecoverySources/QueryItunesInstalled", ReplyAction="http://tempuri.org/IRecoverySources/QueryItunesInstalledResponse")]
        System.IAsyncResult BeginQueryItunesInstalled(System.AsyncCallback callback, object asyncState);
        
        bool EndQueryItunesInstalled(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRecoverySources/QueryInstalledItunesVersion", ReplyAction="http://tempuri.org/IRecoverySources/QueryInstalledItunesVersionResponse")]
        string QueryInstalledItunesVersion();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IRecoverySources/QueryInstalledItunesVersion", ReplyAction="http://tempuri.org/IRecoverySources/QueryInstalledItunesVersionResponse")]
        System.IAsyncResult BeginQueryInstalledItunesVersion(System.AsyncCallback callback, object asyncState);
        
        string EndQueryInstalledItunesVersion(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRecoverySources/TryAuthenticate", ReplyAction="http://tempuri.org/IRecoverySources/TryAuthenticateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RecoveryError), Action="http://tempuri.org/IRecoverySources/TryAuthenticateRecoveryErrorFault", Name="RecoveryError", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationCanceled), Action="http://tempuri.org/IRecoverySources/TryAuthenticateOperationCanceledFault", Name="OperationCanceled", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions")]
        [System.ServiceModel.FaultContractAttribute(typeof(NoInternet), Action="http://tempuri.org/IRecoverySources/TryAuthenticateNoInternetFault", Name="NoInternet", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions")]
        bool TryAuthenticate(IcloudRequest request, string operationGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IRecoverySources/TryAuthenticate", ReplyAction="http://tempuri.org/IRecoverySources/TryAuthenticateResponse")]
        System.IAsyncResult BeginTryAuthenticate(IcloudRequest request, string operationGuid, System.AsyncCallback callback, object asyncState);
        
        bool EndTryAuthenticate(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRecoverySources/GetIcloudBackups", ReplyAction="http://tempuri.org/IRecoverySources/GetIcloudBackupsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RecoveryError), Action="http://tempuri.org/IRecoverySources/GetIcloudBackupsRecoveryErrorFault", Name="RecoveryError", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationCanceled), Action="http://tempuri.org/IRecoverySources/GetIcloudBackupsOperationCanceledFault", Name="OperationCanceled", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions")]
        AppleBackupInfo[] GetIcloudBackups(IcloudRequest request, string operationGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IRecoverySources/GetIcloudBackups", ReplyAction="http://tempuri.org/IRecoverySources/GetIcloudBackupsResponse")]
        System.IAsyncResult BeginGetIcloudBackups(IcloudRequest request, string operationGuid, System.AsyncCallback callback, object asyncState);
        
        AppleBackupInfo[] EndGetIcloudBackups(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRecoverySources/DownloadIcloudBackup", ReplyAction="http://tempuri.org/IRecoverySources/DownloadIcloudBackupResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RecoveryError), Action="http://tempuri.org/IRecoverySources/DownloadIcloudBackupRecoveryErrorFault", Name="RecoveryError", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationCanceled), Action="http://tempuri.org/IRecoverySources/DownloadIcloudBackupOperationCanceledFault", Name="OperationCanceled", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions")]
        [System.ServiceModel.FaultContractAttribute(typeof(NotEnoughSpaceError), Action="http://tempuri.org/IRecoverySources/DownloadIcloudBackupNotEnoughSpaceErrorFault", Name="NotEnoughSpaceError", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions")]
        [System.ServiceModel.FaultContractAttribute(typeof(CloudBackupFailed), Action="http://tempuri.org/IRecoverySources/DownloadIcloudBackupCloudBackupFailedFault", Name="CloudBackupFailed", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions")]
        System.IO.DirectoryInfo DownloadIcloudBackup(IcloudOperationRequest request, string operationGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IRecoverySources/DownloadIcloudBackup", ReplyAction="http://tempuri.org/IRecoverySources/DownloadIcloudBackupResponse")]
        System.IAsyncResult BeginDownloadIcloudBackup(IcloudOperationRequest request, string operationGuid, System.AsyncCallback callback, object asyncState);
        
        System.IO.DirectoryInfo EndDownloadIcloudBackup(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRecoverySources/ValidateDevicePasscode", ReplyAction="http://tempuri.org/IRecoverySources/ValidateDevicePasscodeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DevicePincodeProtected), Action="http://tempuri.org/IRecoverySources/ValidateDevicePasscodeDevicePincodeProtectedFault" +
            "", Name="DevicePincodeProtected", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions")]
        [System.ServiceModel.FaultContractAttribute(typeof(DeviceServiceLimit), Action="http://tempuri.org/IRecoverySources/ValidateDevicePasscodeDeviceServiceLimitFault", Name="DeviceServiceLimit", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions")]
        [System.ServiceModel.FaultContractAttribute(typeof(DeviceUnknownError), Action="http://tempuri.org/IRecoverySources/ValidateDevicePasscodeDeviceUnknownErrorFault" +
            "", Name="DeviceUnknownError", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions")]
        bool ValidateDevicePasscode(IdeviceDecryptOperationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IRecoverySources/ValidateDevicePasscode", ReplyAction="http://tempuri.org/IRecoverySources/ValidateDevicePasscodeResponse")]
        System.IAsyncResult BeginValidateDevicePasscode(IdeviceDecryptOperationRequest request, System.AsyncCallback callback, object asyncState);
        
        bool EndValidateDevicePasscode(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRecoverySources/ValidateItunesPasscode", ReplyAction="http://tempuri.org/IRecoverySources/ValidateItunesPasscodeResponse")]
        bool ValidateItunesPasscode(IdeviceDecryptOperationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IRecoverySources/ValidateItunesPasscode", ReplyAction="http://tempuri.org/IRecoverySources/ValidateItunesPasscodeResponse")]
        System.IAsyncResult BeginValidateItunesPasscode(IdeviceDecryptOperationRequest request, System.AsyncCallback callback, object asyncState);
        
        bool EndValidateItunesPasscode(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRecoverySources/CheckRootAccess", ReplyAction="http://tempuri.org/IRecoverySources/CheckRootAccessResponse")]
        bool CheckRootAccess(ZALNETRO.Enums.DeviceType deviceType, string deviceUdid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IRecoverySources/CheckRootAccess", ReplyAction="http://tempuri.org/IRecoverySources/CheckRootAccessResponse")]
        System.IAsyncResult BeginCheckRootAccess(ZALNETRO.Enums.DeviceType deviceType, string deviceUdid, System.AsyncCallback callback, object asyncState);
        
        bool EndCheckRootAccess(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRecoverySources/QueryIphoneBackupEncrypted", ReplyAction="http://tempuri.org/IRecoverySources/QueryIphoneBackupEncryptedResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DevicePincodeProtected), Action="http://tempuri.org/IRecoverySources/QueryIphoneBackupEncryptedDevicePincodeProtectedFault" +
            "", Name="DevicePincodeProtected", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions")]
        [System.ServiceModel.FaultContractAttribute(typeof(DeviceServiceLimit), Action="http://tempuri.org/IRecoverySources/QueryIphoneBackupEncryptedDeviceServiceLimitFault" +
            "", Name="DeviceServiceLimit", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions")]
        [System.ServiceModel.FaultContractAttribute(typeof(DeviceUnknownError), Action="http://tempuri.org/IRecoverySources/QueryIphoneBackupEncryptedDeviceUnknownErrorFau" +
            "lt", Name="DeviceUnknownError", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions")]
        bool QueryIphoneBackupEncrypted(IdeviceOperationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IRecoverySources/QueryIphoneBackupEncrypted", ReplyAction="http://tempuri.org/IRecoverySources/QueryIphoneBackupEncryptedResponse")]
        System.IAsyncResult BeginQueryIphoneBackupEncrypted(IdeviceOperationRequest request, System.AsyncCallback callback, object asyncState);
        
        bool EndQueryIphoneBackupEncrypted(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRecoverySources/QueryItunesBackupEncrypted", ReplyAction="http://tempuri.org/IRecoverySources/QueryItunesBackupEncryptedResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(NoDecryptionKeysError), Action="http://tempuri.org/IRecoverySources/QueryItunesBackupEncryptedNoDecryptionKeysErrorF" +
            "ault", Name="NoDecryptionKeysError", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions")]
        bool QueryItunesBackupEncrypted(IdeviceDecryptOperationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IRecoverySources/QueryItunesBackupEncrypted", ReplyAction="http://tempuri.org/IRecoverySources/QueryItunesBackupEncryptedResponse")]
        System.IAsyncResult BeginQueryItunesBackupEncrypted(IdeviceDecryptOperationRequest request, System.AsyncCallback callback, object asyncState);
        
        bool EndQueryItunesBackupEncrypted(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRecoverySources/DecryptIphoneBackup", ReplyAction="http://tempuri.org/IRecoverySources/DecryptIphoneBackupResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationCanceled), Action="http://tempuri.org/IRecoverySources/DecryptIphoneBackupOperationCanceledFault", Name="OperationCanceled", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions")]
        System.IO.DirectoryInfo DecryptIphoneBackup(IdeviceDecryptOperationRequest request, string operationGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IRecoverySources/DecryptIphoneBackup", ReplyAction="http://tempuri.org/IRecoverySources/DecryptIphoneBackupResponse")]
        System.IAsyncResult BeginDecryptIphoneBackup(IdeviceDecryptOperationRequest request, string operationGuid, System.AsyncCallback callback, object asyncState);
        
        System.IO.DirectoryInfo EndDecryptIphoneBackup(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRecoverySources/DownloadBackup", ReplyAction="http://tempuri.org/IRecoverySources/DownloadBackupResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RecoveryError), Action="http://tempuri.org/IRecoverySources/DownloadBackupRecoveryErrorFault", Name="RecoveryError", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions")]
        [System.ServiceModel.FaultContractAttribute(typeof(NotEnoughSpaceError), Action="http://tempuri.org/IRecoverySources/DownloadBackupNotEnoughSpaceErrorFault", Name="NotEnoughSpaceError", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationCanceled), Action="http://tempuri.org/IRecoverySources/DownloadBackupOperationCanceledFault", Name="OperationCanceled", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions")]
        System.IO.DirectoryInfo DownloadBackup(IdeviceOperationRequest request, string operationGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IRecoverySources/DownloadBackup", ReplyAction="http://tempuri.org/IRecoverySources/DownloadBackupResponse")]
        System.IAsyncResult BeginDownloadBackup(IdeviceOperationRequest request, string operationGuid, System.AsyncCallback callback, object asyncState);
        
        System.IO.DirectoryInfo EndDownloadBackup(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRecoverySources/DeleteBackupData", ReplyAction="http://tempuri.org/IRecoverySources/DeleteBackupDataResponse")]
        void DeleteBackupData(System.IO.DirectoryInfo backupLocation);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IRecoverySources/DeleteBackupData", ReplyAction="http://tempuri.org/IRecoverySources/DeleteBackupDataResponse")]
        System.IAsyncResult BeginDeleteBackupData(System.IO.DirectoryInfo backupLocation, System.AsyncCallback callback, object asyncState);
        
        void EndDeleteBackupData(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IRecoverySources/CancelRecoverySourcesOperation")]
        void CancelRecoverySourcesOperation(string operationGuid);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, AsyncPattern=true, Action="http://tempuri.org/IRecoverySources/CancelRecoverySourcesOperation")]
        System.IAsyncResult BeginCancelRecoverySourcesOperation(string operationGuid, System.AsyncCallback callback, object asyncState);
        
        void EndCancelRecoverySourcesOperation(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRecoverySources/GetAppBackupsSizes", ReplyAction="http://tempuri.org/IRecoverySources/GetAppBackupsSizesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RecoveryError), Action="http://tempuri.org/IRecoverySources/GetAppBackupsSizesRecoveryErrorFault", Name="RecoveryError", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationCanceled), Action="http://tempuri.org/IRecoverySources/GetAppBackupsSizesOperationCanceledFault", Name="OperationCanceled", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions")]
        AppBackupSize[] GetAppBackupsSizes(GetBackupSizeRequest request, string operationGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IRecoverySources/GetAppBackupsSizes", ReplyAction="http://tempuri.org/IRecoverySources/GetAppBackupsSizesResponse")]
        System.IAsyncResult BeginGetAppBackupsSizes(GetBackupSizeRequest request, string operationGuid, System.AsyncCallback callback, object asyncState);
        
        AppBackupSize[] EndGetAppBackupsSizes(System.IAsyncResult result);
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IRecoverySourcesCallback {
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IRecoverySources/NotifyOperationProgress")]
        void NotifyOperationProgress(decimal progress);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, AsyncPattern=true, Action="http://tempuri.org/IRecoverySources/NotifyOperationProgress")]
        System.IAsyncResult BeginNotifyOperationProgress(decimal progress, System.AsyncCallback callback, object asyncState);
        
        void EndNotifyOperationProgress(System.IAsyncResult result);
    }
}
