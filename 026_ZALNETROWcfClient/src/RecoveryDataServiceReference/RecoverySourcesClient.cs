#pragma warning disable 1591

namespace ZALNETRO.WcfClient.RecoveryDataServiceReference {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class RecoverySourcesClient : System.ServiceModel.DuplexClientBase<IRecoverySources>, IRecoverySources {
        
        private System.ServiceModel.ClientBase<IRecoverySources>.BeginOperationDelegate onBeginLoadScanDescriptionDelegate;
        
        private System.ServiceModel.ClientBase<IRecoverySources>.EndOperationDelegate onEndLoadScanDescriptionDelegate;
        
        private System.Threading.SendOrPostCallback onLoadScanDescriptionCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IRecoverySources>.BeginOperationDelegate onBeginListSavedScansDelegate;
        
        private System.ServiceModel.ClientBase<IRecoverySources>.EndOperationDelegate onEndListSavedScansDelegate;
        
        private System.Threading.SendOrPostCallback onListSavedScansCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IRecoverySources>.BeginOperationDelegate onBeginListAppBackupManifestsDelegate;
        
        private System.ServiceModel.ClientBase<IRecoverySources>.EndOperationDelegate onEndListAppBackupManifestsDelegate;
        
        private System.Threading.SendOrPostCallback onListAppBackupManifestsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IRecoverySources>.BeginOperationDelegate onBeginListCloudBackupManifestsDelegate;
        
        private System.ServiceModel.ClientBase<IRecoverySources>.EndOperationDelegate onEndListCloudBackupManifestsDelegate;
        
        private System.Threading.SendOrPostCallback onListCloudBackupManifestsCompletedDelegate;

        private System.ServiceModel.ClientBase<IRecoverySources>.BeginOperationDelegate onBeginAddSavedScanDelegate;

        private System.ServiceModel.ClientBase<IRecoverySources>.EndOperationDelegate onEndAddSavedScanDelegate;

        private System.Threading.SendOrPostCallback onAddSavedScanCompletedDelegate;

        private System.ServiceModel.ClientBase<IRecoverySources>.BeginOperationDelegate onBeginAddAppBackupManifestDelegate;

        private System.ServiceModel.ClientBase<IRecoverySources>.EndOperationDelegate onEndAddAppBackupManifestDelegate;

        private System.Threading.SendOrPostCallback onAddAppBackupManifestCompletedDelegate;

        private System.ServiceModel.ClientBase<IRecoverySources>.BeginOperationDelegate onBeginAddCloudBackupDelegate;

        private System.ServiceModel.ClientBase<IRecoverySources>.EndOperationDelegate onEndAddCloudBackupDelegate;

        private System.Threading.SendOrPostCallback onAddCloudBackupCompletedDelegate;

        private System.ServiceModel.ClientBase<IRecoverySources>.BeginOperationDelegate onBeginDeleteSavedScanDelegate;

        private System.ServiceModel.ClientBase<IRecoverySources>.EndOperationDelegate onEndDeleteSavedScanDelegate;

        private System.Threading.SendOrPostCallback onDeleteSavedScanCompletedDelegate;

        private System.ServiceModel.ClientBase<IRecoverySources>.BeginOperationDelegate onBeginDeleteCloudBackupDelegate;

        private System.ServiceModel.ClientBase<IRecoverySources>.EndOperationDelegate onEndDeleteCloudBackupDelegate;

        private System.Threading.SendOrPostCallback onDeleteCloudBackupCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IRecoverySources>.BeginOperationDelegate onBeginTryPassConsentScreenDelegate;
        
        private System.ServiceModel.ClientBase<IRecoverySources>.EndOperationDelegate onEndTryPassConsentScreenDelegate;
        
        private System.Threading.SendOrPostCallback onTryPassConsentScreenCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IRecoverySources>.BeginOperationDelegate onBeginQueryItunesInstalledDelegate;
        
        private System.ServiceModel.ClientBase<IRecoverySources>.EndOperationDelegate onEndQueryItunesInstalledDelegate;
        
        private System.Threading.SendOrPostCallback onQueryItunesInstalledCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IRecoverySources>.BeginOperationDelegate onBeginQueryInstalledItunesVersionDelegate;
        
        private System.ServiceModel.ClientBase<IRecoverySources>.EndOperationDelegate onEndQueryInstalledItunesVersionDelegate;
        
        private System.Threading.SendOrPostCallback onQueryInstalledItunesVersionCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IRecoverySources>.BeginOperationDelegate onBeginTryAuthenticateDelegate;
        
        private System.ServiceModel.ClientBase<IRecoverySources>.EndOperationDelegate onEndTryAuthenticateDelegate;
        
        private System.Threading.SendOrPostCallback onTryAuthenticateCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IRecoverySources>.BeginOperationDelegate onBeginGetIcloudBackupsDelegate;
        
        private System.ServiceModel.ClientBase<IRecoverySources>.EndOperationDelegate onEndGetIcloudBackupsDelegate;
        
        private System.Threading.SendOrPostCallback onGetIcloudBackupsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IRecoverySources>.BeginOperationDelegate onBeginDownloadIcloudBackupDelegate;
        
        private System.ServiceModel.ClientBase<IRecoverySources>.EndOperationDelegate onEndDownloadIcloudBackupDelegate;
        
        private System.Threading.SendOrPostCallback onDownloadIcloudBackupCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IRecoverySources>.BeginOperationDelegate onBeginValidateDevicePasscodeDelegate;
        
        private System.ServiceModel.ClientBase<IRecoverySources>.EndOperationDelegate onEndValidateDevicePasscodeDelegate;
        
        private System.Threading.SendOrPostCallback onValidateDevicePasscodeCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IRecoverySources>.BeginOperationDelegate onBeginValidateItunesPasscodeDelegate;
        
        private System.ServiceModel.ClientBase<IRecoverySources>.EndOperationDelegate onEndValidateItunesPasscodeDelegate;
        
        private System.Threading.SendOrPostCallback onValidateItunesPasscodeCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IRecoverySources>.BeginOperationDelegate onBeginCheckRootAccessDelegate;
        
        private System.ServiceModel.ClientBase<IRecoverySources>.EndOperationDelegate onEndCheckRootAccessDelegate;
        
        private System.Threading.SendOrPostCallback onCheckRootAccessCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IRecoverySources>.BeginOperationDelegate onBeginQueryIphoneBackupEncryptedDelegate;

        private System.ServiceModel.ClientBase<IRecoverySources>.EndOperationDelegate onEndQueryIphoneBackupEncryptedDelegate;

        private System.Threading.SendOrPostCallback onQueryIphoneBackupEncryptedCompletedDelegate;

        private System.ServiceModel.ClientBase<IRecoverySources>.BeginOperationDelegate onBeginQueryItunesBackupEncryptedDelegate;

        private System.ServiceModel.ClientBase<IRecoverySources>.EndOperationDelegate onEndQueryItunesBackupEncryptedDelegate;

        private System.Threading.SendOrPostCallback onQueryItunesBackupEncryptedCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IRecoverySources>.BeginOperationDelegate onBeginDecryptIphoneBackupDelegate;
        
        private System.ServiceModel.ClientBase<IRecoverySources>.EndOperationDelegate onEndDecryptIphoneBackupDelegate;
        
        private System.Threading.SendOrPostCallback onDecryptIphoneBackupCompletedDelegate;

        private System.ServiceModel.ClientBase<IRecoverySources>.BeginOperationDelegate onBeginDownloadBackupDelegate;

        private System.ServiceModel.ClientBase<IRecoverySources>.EndOperationDelegate onEndDownloadBackupDelegate;

        private System.Threading.SendOrPostCallback onDownloadBackupCompletedDelegate;

        private System.ServiceModel.ClientBase<IRecoverySources>.BeginOperationDelegate onBeginDeleteBackupDataDelegate;

        private System.ServiceModel.ClientBase<IRecoverySources>.EndOperationDelegate onEndDeleteBackupDataDelegate;

        private System.Threading.SendOrPostCallback onDeleteBackupDataCompletedDelegate;

        private System.ServiceModel.ClientBase<IRecoverySources>.BeginOperationDelegate onBeginCancelRecoverySourcesOperationDelegate;

        private System.ServiceModel.ClientBase<IRecoverySources>.EndOperationDelegate onEndCancelRecoverySourcesOperationDelegate;

        private System.Threading.SendOrPostCallback onCancelRecoverySourcesOperationCompletedDelegate;

        private System.ServiceModel.ClientBase<IRecoverySources>.BeginOperationDelegate onBeginGetAppBackupsSizesDelegate;

        private System.ServiceModel.ClientBase<IRecoverySources>.EndOperationDelegate onEndGetAppBackupsSizesDelegate;

        private System.Threading.SendOrPostCallback onGetAppBackupsSizesCompletedDelegate;

        public RecoverySourcesClient(System.ServiceModel.InstanceContext callbackInstance) : 
                base(callbackInstance) {
        }
        
        public RecoverySourcesClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName) : 
                base(callbackInstance, endpointConfigurationName) {
        }
        
        public RecoverySourcesClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName, string remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress) {
        }
        
        public RecoverySourcesClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress) {
        }
        
        public RecoverySourcesClient(System.ServiceModel.InstanceContext callbackInstance, System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, binding, remoteAddress) {
        }

        public event System.EventHandler<LoadScanDescriptionCompletedEventArgs> LoadScanDescriptionCompleted;
        
        public event System.EventHandler<ListSavedScansCompletedEventArgs> ListSavedScansCompleted;
        
        public event System.EventHandler<ListAppBackupManifestsCompletedEventArgs> ListAppBackupManifestsCompleted;
        
        public event System.EventHandler<ListCloudBackupManifestsCompletedEventArgs> ListCloudBackupManifestsCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> AddSavedScanCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> AddAppBackupManifestCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> AddCloudBackupCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DeleteSavedScanCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DeleteCloudBackupCompleted;
        
        public event System.EventHandler<TryPassConsentScreenCompletedEventArgs> TryPassConsentScreenCompleted;
        
        public event System.EventHandler<QueryItunesInstalledCompletedEventArgs> QueryItunesInstalledCompleted;
        
        public event System.EventHandler<QueryInstalledItunesVersionCompletedEventArgs> QueryInstalledItunesVersionCompleted;
        
        public event System.EventHandler<TryAuthenticateCompletedEventArgs> TryAuthenticateCompleted;
        
        public event System.EventHandler<GetIcloudBackupsCompletedEventArgs> GetIcloudBackupsCompleted;
        
        public event System.EventHandler<DownloadIcloudBackupCompletedEventArgs> DownloadIcloudBackupCompleted;
        
        public event System.EventHandler<ValidateDevicePasscodeCompletedEventArgs> ValidateDevicePasscodeCompleted;
        
        public event System.EventHandler<ValidateItunesPasscodeCompletedEventArgs> ValidateItunesPasscodeCompleted;
        
        public event System.EventHandler<CheckRootAccessCompletedEventArgs> CheckRootAccessCompleted;
        
        public event System.EventHandler<QueryIphoneBackupEncryptedCompletedEventArgs> QueryIphoneBackupEncryptedCompleted;
        
        public event System.EventHandler<QueryItunesBackupEncryptedCompletedEventArgs> QueryItunesBackupEncryptedCompleted;
        
        public event System.EventHandler<DecryptIphoneBackupCompletedEventArgs> DecryptIphoneBackupCompleted;
        
        public event System.EventHandler<DownloadBackupCompletedEventArgs> DownloadBackupCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DeleteBackupDataCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CancelRecoverySourcesOperationCompleted;
        
        public event System.EventHandler<GetAppBackupsSizesCompletedEventArgs> GetAppBackupsSizesCompleted;
        
        public ScanDescription LoadScanDescription(System.IO.DirectoryInfo downloadPath) {
            return base.Channel.LoadScanDescription(downloadPath);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginLoadScanDescription(System.IO.DirectoryInfo downloadPath, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLoadScanDescription(downloadPath, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ScanDescription EndLoadScanDescription(System.IAsyncResult result) {
            return base.Channel.EndLoadScanDescription(result);
        }
        
        private System.IAsyncResult OnBeginLoadScanDescription(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.IO.DirectoryInfo downloadPath = ((System.IO.DirectoryInfo)(inValues[0]));
            return this.BeginLoadScanDescription(downloadPath, callback, asyncState);
        }
        
        private object[] OnEndLoadScanDescription(System.IAsyncResult result) {
            ScanDescription retVal = this.EndLoadScanDescription(result);
            return new object[] {
                    retVal};
        }
        
        private void OnLoadScanDescriptionCompleted(object state) {
            if ((this.LoadScanDescriptionCompleted != null)) {
                System.ServiceModel.ClientBase<IRecoverySources>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IRecoverySources>.InvokeAsyncCompletedEventArgs)(state));
                this.LoadScanDescriptionCompleted(this, new LoadScanDescriptionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void LoadScanDescriptionAsync(System.IO.DirectoryInfo downloadPath) {
            this.LoadScanDescriptionAsync(downloadPath, null);
        }
        
        public void LoadScanDescriptionAsync(System.IO.DirectoryInfo downloadPath, object userState) {
            if ((this.onBeginLoadScanDescriptionDelegate == null)) {
                this.onBeginLoadScanDescriptionDelegate = new System.ServiceModel.ClientBase<IRecoverySources>.BeginOperationDelegate(this.OnBeginLoadScanDescription);
            }
            if ((this.onEndLoadScanDescriptionDelegate == null)) {
                this.onEndLoadScanDescriptionDelegate = new System.ServiceModel.ClientBase<IRecoverySources>.EndOperationDelegate(this.OnEndLoadScanDescription);
            }
            if ((this.onLoadScanDescriptionCompletedDelegate == null)) {
                this.onLoadScanDescriptionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLoadScanDescriptionCompleted);
            }
            base.InvokeAsync(this.onBeginLoadScanDescriptionDelegate, new object[] {
                        downloadPath}, this.onEndLoadScanDescriptionDelegate, this.onLoadScanDescriptionCompletedDelegate, userState);
        }
        
        public ScanDescription[] ListSavedScans(ZALNETRO.Enums.DeviceType deviceType, ZALNETRO.Enums.BackupSource backupSource) {
            return base.Channel.ListSavedScans(deviceType, backupSource);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginListSavedScans(ZALNETRO.Enums.DeviceType deviceType, ZALNETRO.Enums.BackupSource backupSource, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginListSavedScans(deviceType, backupSource, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ScanDescription[] EndListSavedScans(System.IAsyncResult result) {
            return base.Channel.EndListSavedScans(result);
        }
        
        private System.IAsyncResult OnBeginListSavedScans(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ZALNETRO.Enums.DeviceType deviceType = ((ZALNETRO.Enums.DeviceType)(inValues[0]));
            ZALNETRO.Enums.BackupSource backupSource = ((ZALNETRO.Enums.BackupSource)(inValues[1]));
            return this.BeginListSavedScans(deviceType, backupSource, callback, asyncState);
        }
        
        private object[] OnEndListSavedScans(System.IAsyncResult result) {
            ScanDescription[] retVal = this.EndListSavedScans(result);
            return new object[] {
                    retVal};
        }
        
        private void OnListSavedScansCompleted(object state) {
            if ((this.ListSavedScansCompleted != null)) {
                System.ServiceModel.ClientBase<IRecoverySources>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IRecoverySources>.InvokeAsyncCompletedEventArgs)(state));
                this.ListSavedScansCompleted(this, new ListSavedScansCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ListSavedScansAsync(ZALNETRO.Enums.DeviceType deviceType, ZALNETRO.Enums.BackupSource backupSource) {
            this.ListSavedScansAsync(deviceType, backupSource, null);
        }
        
        public void ListSavedScansAsync(ZALNETRO.Enums.DeviceType deviceType, ZALNETRO.Enums.BackupSource backupSource, object userState) {
            if ((this.onBeginListSavedScansDelegate == null)) {
                this.onBeginListSavedScansDelegate = new System.ServiceModel.ClientBase<IRecoverySources>.BeginOperationDelegate(this.OnBeginListSavedScans);
            }
            if ((this.onEndListSavedScansDelegate == null)) {
                this.onEndListSavedScansDelegate = new System.ServiceModel.ClientBase<IRecoverySources>.EndOperationDelegate(this.OnEndListSavedScans);
            }
            if ((this.onListSavedScansCompletedDelegate == null)) {
                this.onListSavedScansCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnListSavedScansCompleted);
            }
            base.InvokeAsync(this.onBeginListSavedScansDelegate, new object[] {
                        deviceType,
                        backupSource}, this.onEndListSavedScansDelegate, this.onListSavedScansCompletedDelegate, userState);
        }
        
        public ScanDescription[] ListAppBackupManifests(ZALNETRO.Enums.DeviceType deviceType, System.IO.DirectoryInfo itunesPath) {
            return base.Channel.ListAppBackupManifests(deviceType, itunesPath);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginListAppBackupManifests(ZALNETRO.Enums.DeviceType deviceType, System.IO.DirectoryInfo itunesPath, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginListAppBackupManifests(deviceType, itunesPath, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ScanDescription[] EndListAppBackupManifests(System.IAsyncResult result) {
            return base.Channel.EndListAppBackupManifests(result);
        }
        
        private System.IAsyncResult OnBeginListAppBackupManifests(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ZALNETRO.Enums.DeviceType deviceType = ((ZALNETRO.Enums.DeviceType)(inValues[0]));
            System.IO.DirectoryInfo itunesPath = ((System.IO.DirectoryInfo)(inValues[1]));
            return this.BeginListAppBackupManifests(deviceType, itunesPath, callback, asyncState);
        }
        
        private object[] OnEndListAppBackupManifests(System.IAsyncResult result) {
            ScanDescription[] retVal = this.EndListAppBackupManifests(result);
            return new object[] {
                    retVal};
        }
        
        private void OnListAppBackupManifestsCompleted(object state) {
            if ((this.ListAppBackupManifestsCompleted != null)) {
                System.ServiceModel.ClientBase<IRecoverySources>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IRecoverySources>.InvokeAsyncCompletedEventArgs)(state));
                this.ListAppBackupManifestsCompleted(this, new ListAppBackupManifestsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ListAppBackupManifestsAsync(ZALNETRO.Enums.DeviceType deviceType, System.IO.DirectoryInfo itunesPath) {
            this.ListAppBackupManifestsAsync(deviceType, itunesPath, null);
        }
        
        public void ListAppBackupManifestsAsync(ZALNETRO.Enums.DeviceType deviceType, System.IO.DirectoryInfo itunesPath, object userState) {
            if ((this.onBeginListAppBackupManifestsDelegate == null)) {
                this.onBeginListAppBackupManifestsDelegate = new System.ServiceModel.ClientBase<IRecoverySources>.BeginOperationDelegate(this.OnBeginListAppBackupManifests);
            }
            if ((this.onEndListAppBackupManifestsDelegate == null)) {
                this.onEndListAppBackupManifestsDelegate = new System.ServiceModel.ClientBase<IRecoverySources>.EndOperationDelegate(this.OnEndListAppBackupManifests);
            }
            if ((this.onListAppBackupManifestsCompletedDelegate == null)) {
                this.onListAppBackupManifestsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnListAppBackupManifestsCompleted);
            }
            base.InvokeAsync(this.onBeginListAppBackupManifestsDelegate, new object[] {
                        deviceType,
                        itunesPath}, this.onEndListAppBackupManifestsDelegate, this.onListAppBackupManifestsCompletedDelegate, userState);
        }
        
        public ScanDescription[] ListCloudBackupManifests(ZALNETRO.Enums.DeviceType deviceType) {
            return base.Channel.ListCloudBackupManifests(deviceType);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginListCloudBackupManifests(ZALNETRO.Enums.DeviceType deviceType, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginListCloudBackupManifests(deviceType, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ScanDescription[] EndListCloudBackupManifests(System.IAsyncResult result) {
            return base.Channel.EndListCloudBackupManifests(result);
        }
        
        private System.IAsyncResult OnBeginListCloudBackupManifests(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ZALNETRO.Enums.DeviceType deviceType = ((ZALNETRO.Enums.DeviceType)(inValues[0]));
            return this.BeginListCloudBackupManifests(deviceType, callback, asyncState);
        }
        
        private object[] OnEndListCloudBackupManifests(System.IAsyncResult result) {
            ScanDescription[] retVal = this.EndListCloudBackupManifests(result);
            return new object[] {
                    retVal};
        }
        
        private void OnListCloudBackupManifestsCompleted(object state) {
            if ((this.ListCloudBackupManifestsCompleted != null)) {
                System.ServiceModel.ClientBase<IRecoverySources>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IRecoverySources>.InvokeAsyncCompletedEventArgs)(state));
                this.ListCloudBackupManifestsCompleted(this, new ListCloudBackupManifestsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ListCloudBackupManifestsAsync(ZALNETRO.Enums.DeviceType deviceType) {
            this.ListCloudBackupManifestsAsync(deviceType, null);
        }
        
        public void ListCloudBackupManifestsAsync(ZALNETRO.Enums.DeviceType deviceType, object userState) {
            if ((this.onBeginListCloudBackupManifestsDelegate == null)) {
                this.onBeginListCloudBackupManifestsDelegate = new System.ServiceModel.ClientBase<IRecoverySources>.BeginOperationDelegate(this.OnBeginListCloudBackupManifests);
            }
            if ((this.onEndListCloudBackupManifestsDelegate == null)) {
                this.onEndListCloudBackupManifestsDelegate = new System.ServiceModel.ClientBase<IRecoverySources>.EndOperationDelegate(this.OnEndListCloudBackupManifests);
            }
            if ((this.onListCloudBackupManifestsCompletedDelegate == null)) {
                this.onListCloudBackupManifestsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnListCloudBackupManifestsCompleted);
            }
            base.InvokeAsync(this.onBeginListCloudBackupManifestsDelegate, new object[] {
                        deviceType}, this.onEndListCloudBackupManifestsDelegate, this.onListCloudBackupManifestsCompletedDelegate, userState);
        }
        
        public void AddSavedScan(ScanDescription scanDescription, System.IO.DirectoryInfo backupLocation) {
            base.Channel.AddSavedScan(scanDescription, backupLocation);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddSavedScan(ScanDescription scanDescription, System.IO.DirectoryInfo backupLocation, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddSavedScan(scanDescription, backupLocation, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndAddSavedScan(System.IAsyncResult result) {
            base.Channel.EndAddSavedScan(result);
        }

        private System.IAsyncResult OnBeginAddSavedScan(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ScanDescription scanDescription = ((ScanDescription)(inValues[0]));
            System.IO.DirectoryInfo backupLocation = ((System.IO.DirectoryInfo)(inValues[1]));
            return this.BeginAddSavedScan(scanDescription, backupLocation, callback, asyncState);
        }

        private object[] OnEndAddSavedScan(System.IAsyncResult result) {
            this.EndAddSavedScan(result);
            return null;
        }

        private void OnAddSavedScanCompleted(object state) {
            if ((this.AddSavedScanCompleted != null)) {
                System.ServiceModel.ClientBase<IRecoverySources>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IRecoverySources>.InvokeAsyncCompletedEventArgs)(state));
                this.AddSavedScanCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        public void AddSavedScanAsync(ScanDescription scanDescription, System.IO.DirectoryInfo backupLocation) {
            this.AddSavedScanAsync(scanDescription, backupLocation, null);
        }

        public void AddSavedScanAsync(ScanDescription scanDescription, System.IO.DirectoryInfo backupLocation, object userState) {
            if ((this.onBeginAddSavedScanDelegate == null)) {
                this.onBeginAddSavedScanDelegate = new System.ServiceModel.ClientBase<IRecoverySources>.BeginOperationDelegate(this.OnBeginAddSavedScan);
            }
            if ((this.onEndAddSavedScanDelegate == null)) {
                this.onEndAddSavedScanDelegate = new System.ServiceModel.ClientBase<IRecoverySources>.EndOperationDelegate(this.OnEndAddSavedScan);
            }
            if ((this.onAddSavedScanCompletedDelegate == null)) {
                this.onAddSavedScanCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddSavedScanCompleted);
            }
            base.InvokeAsync(this.onBeginAddSavedScanDelegate, new object[] {
                        scanDescription,
                        backupLocation}, this.onEndAddSavedScanDelegate, this.onAddSavedScanCompletedDelegate, userState);
        }

        public void AddAppBackupManifest(System.IO.DirectoryInfo backupLocation, ZALNETRO.Enums.DeviceType deviceType) {
            base.Channel.AddAppBackupManifest(backupLocation, deviceType);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddAppBackupManifest(System.IO.DirectoryInfo backupLocation, ZALNETRO.Enums.DeviceType deviceType, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddAppBackupManifest(backupLocation, deviceType, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndAddAppBackupManifest(System.IAsyncResult result) {
            base.Channel.EndAddAppBackupManifest(result);
        }

        private System.IAsyncResult OnBeginAddAppBackupManifest(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.IO.DirectoryInfo backupLocation = ((System.IO.DirectoryInfo)(inValues[0]));
            ZALNETRO.Enums.DeviceType deviceType = ((ZALNETRO.Enums.DeviceType)(inValues[1]));
            return this.BeginAddAppBackupManifest(backupLocation, deviceType, callback, asyncState);
        }

        private object[] OnEndAddAppBackupManifest(System.IAsyncResult result) {
            this.EndAddAppBackupManifest(result);
            return null;
        }

        private void OnAddAppBackupManifestCompleted(object state) {
            if ((this.AddAppBackupManifestCompleted != null)) {
                System.ServiceModel.ClientBase<IRecoverySources>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IRecoverySources>.InvokeAsyncCompletedEventArgs)(state));
                this.AddAppBackupManifestCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        public void AddAppBackupManifestAsync(System.IO.DirectoryInfo backupLocation, ZALNETRO.Enums.DeviceType deviceType) {
            this.AddAppBackupManifestAsync(backupLocation, deviceType, null);
        }

        public void AddAppBackupManifestAsync(System.IO.DirectoryInfo backupLocation, ZALNETRO.Enums.DeviceType deviceType, object userState) {
            if ((this.onBeginAddAppBackupManifestDelegate == null)) {
                this.onBeginAddAppBackupManifestDelegate = new System.ServiceModel.ClientBase<IRecoverySources>.BeginOperationDelegate(this.OnBeginAddAppBackupManifest);
            }
            if ((this.onEndAddAppBackupManifestDelegate == null)) {
                this.onEndAddAppBackupManifestDelegate = new System.ServiceModel.ClientBase<IRecoverySources>.EndOperationDelegate(this.OnEndAddAppBackupManifest);
            }
            if ((this.onAddAppBackupManifestCompletedDelegate == null)) {
                this.onAddAppBackupManifestCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddAppBackupManifestCompleted);
            }
            base.InvokeAsync(this.onBeginAddAppBackupManifestDelegate, new object[] {
                        backupLocation,
                        deviceType}, this.onEndAddAppBackupManifestDelegate, this.onAddAppBackupManifestCompletedDelegate, userState);
        }

        public void AddCloudBackup(System.IO.DirectoryInfo backupLocation, ZALNETRO.Enums.DeviceType deviceType) {
            base.Channel.AddCloudBackup(backupLocation, deviceType);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddCloudBackup(System.IO.DirectoryInfo backupLocation, ZALNETRO.Enums.DeviceType deviceType, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddCloudBackup(backupLocation, deviceType, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndAddCloudBackup(System.IAsyncResult result) {
            base.Channel.EndAddCloudBackup(result);
        }

        private System.IAsyncResult OnBeginAddCloudBackup(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.IO.DirectoryInfo backupLocation = ((System.IO.DirectoryInfo)(inValues[0]));
            ZALNETRO.Enums.DeviceType deviceType = ((ZALNETRO.Enums.DeviceType)(inValues[1]));
            return this.BeginAddCloudBackup(backupLocation, deviceType, callback, asyncState);
        }

        private object[] OnEndAddCloudBackup(System.IAsyncResult result) {
            this.EndAddCloudBackup(result);
            return null;
        }

        private void OnAddCloudBackupCompleted(object state) {
            if ((this.AddCloudBackupCompleted != null)) {
                System.ServiceModel.ClientBase<IRecoverySources>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IRecoverySources>.InvokeAsyncCompletedEventArgs)(state));
                this.AddCloudBackupCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        public void AddCloudBackupAsync(System.IO.DirectoryInfo backupLocation, ZALNETRO.Enums.DeviceType deviceType) {
            this.AddCloudBackupAsync(backupLocation, deviceType, null);
        }

        public void AddCloudBackupAsync(System.IO.DirectoryInfo backupLocation, ZALNETRO.Enums.DeviceType deviceType, object userState) {
            if ((this.onBeginAddCloudBackupDelegate == null)) {
                this.onBeginAddCloudBackupDelegate = new System.ServiceModel.ClientBase<IRecoverySources>.BeginOperationDelegate(this.OnBeginAddCloudBackup);
            }
            if ((this.onEndAddCloudBackupDelegate == null)) {
                this.onEndAddCloudBackupDelegate = new System.ServiceModel.ClientBase<IRecoverySources>.EndOperationDelegate(this.OnEndAddCloudBackup);
            }
            if ((this.onAddCloudBackupCompletedDelegate == null)) {
                this.onAddCloudBackupCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddCloudBackupCompleted);
            }
            base.InvokeAsync(this.onBeginAddCloudBackupDelegate, new object[] {
                        backupLocation,
                        deviceType}, this.onEndAddCloudBackupDelegate, this.onAddCloudBackupCompletedDelegate, userState);
        }

        public void DeleteSavedScan(System.Guid scanGuid) {
            base.Channel.DeleteSavedScan(scanGuid);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteSavedScan(System.Guid scanGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteSavedScan(scanGuid, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDeleteSavedScan(System.IAsyncResult result) {
            base.Channel.EndDeleteSavedScan(result);
        }

        private System.IAsyncResult OnBeginDeleteSavedScan(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid scanGuid = ((System.Guid)(inValues[0]));
            return this.BeginDeleteSavedScan(scanGuid, callback, asyncState);
        }

        private object[] OnEndDeleteSavedScan(System.IAsyncResult result) {
            this.EndDeleteSavedScan(result);
            return null;
        }

        private void OnDeleteSavedScanCompleted(object state) {
            if ((this.DeleteSavedScanCompleted != null)) {
                System.ServiceModel.ClientBase<IRecoverySources>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IRecoverySources>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteSavedScanCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        public void DeleteSavedScanAsync(System.Guid scanGuid) {
            this.DeleteSavedScanAsync(scanGuid, null);
        }

        public void DeleteSavedScanAsync(System.Guid scanGuid, object userState) {
            if ((this.onBeginDeleteSavedScanDelegate == null)) {
                this.onBeginDeleteSavedScanDelegate = new System.ServiceModel.ClientBase<IRecoverySources>.BeginOperationDelegate(this.OnBeginDeleteSavedScan);
            }
            if ((this.onEndDeleteSavedScanDelegate == null)) {
                this.onEndDeleteSavedScanDelegate = new System.ServiceModel.ClientBase<IRecoverySources>.EndOperationDelegate(this.OnEndDeleteSavedScan);
            }
            if ((this.onDeleteSavedScanCompletedDelegate == null)) {
                this.onDeleteSavedScanCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteSavedScanCompleted);
            }
            base.InvokeAsync(this.onBeginDeleteSavedScanDelegate, new object[] {
                        scanGuid}, this.onEndDeleteSavedScanDelegate, this.onDeleteSavedScanCompletedDelegate, userState);
        }

        public void DeleteCloudBackup(System.Guid backupGuid) {
            base.Channel.DeleteCloudBackup(backupGuid);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteCloudBackup(System.Guid backupGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteCloudBackup(backupGuid, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDeleteCloudBackup(System.IAsyncResult result) {
            base.Channel.EndDeleteCloudBackup(result);
        }

        private System.IAsyncResult OnBeginDeleteCloudBackup(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid backupGuid = ((System.Guid)(inValues[0]));
            return this.BeginDeleteCloudBackup(backupGuid, callback, asyncState);
        }

        private object[] OnEndDeleteCloudBackup(System.IAsyncResult result) {
            this.EndDeleteCloudBackup(result);
            return null;
        }

        private void OnDeleteCloudBackupCompleted(object state) {
            if ((this.DeleteCloudBackupCompleted != null)) {
                System.ServiceModel.ClientBase<IRecoverySources>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IRecoverySources>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteCloudBackupCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        public void DeleteCloudBackupAsync(System.Guid backupGuid) {
            this.DeleteCloudBackupAsync(backupGuid, null);
        }

        public void DeleteCloudBackupAsync(System.Guid backupGuid, object userState) {
            if ((this.onBeginDeleteCloudBackupDelegate == null)) {
                this.onBeginDeleteCloudBackupDelegate = new System.ServiceModel.ClientBase<IRecoverySources>.BeginOperationDelegate(this.OnBeginDeleteCloudBackup);
            }
            if ((this.onEndDeleteCloudBackupDelegate == null)) {
                this.onEndDeleteCloudBackupDelegate = new System.ServiceModel.ClientBase<IRecoverySources>.EndOperationDelegate(this.OnEndDeleteCloudBackup);
            }
            if ((this.onDeleteCloudBackupCompletedDelegate == null)) {
                this.onDeleteCloudBackupCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteCloudBackupCompleted);
            }
            base.InvokeAsync(this.onBeginDeleteCloudBackupDelegate, new object[] {
                        backupGuid}, this.onEndDeleteCloudBackupDelegate, this.onDeleteCloudBackupCompletedDelegate, userState);
        }
        
        public bool TryPassConsentScreen(ZALNETRO.Enums.DeviceType deviceType, string deviceUdid) {
            return base.Channel.TryPassConsentScreen(deviceType, deviceUdid);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTryPassConsentScreen(ZALNETRO.Enums.DeviceType deviceType, string deviceUdid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTryPassConsentScreen(deviceType, deviceUdid, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndTryPassConsentScreen(System.IAsyncResult result) {
            return base.Channel.EndTryPassConsentScreen(result);
        }
        
        private System.IAsyncResult OnBeginTryPassConsentScreen(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ZALNETRO.Enums.DeviceType deviceType = ((ZALNETRO.Enums.DeviceType)(inValues[0]));
            string deviceUdid = ((string)(inValues[1]));
            return this.BeginTryPassConsentScreen(deviceType, deviceUdid, callback, asyncState);
        }
        
        private object[] OnEndTryPassConsentScreen(System.IAsyncResult result) {
            bool retVal = this.EndTryPassConsentScreen(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTryPassConsentScreenCompleted(object state) {
            if ((this.TryPassConsentScreenCompleted != null)) {
                System.ServiceModel.ClientBase<IRecoverySources>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IRecoverySources>.InvokeAsyncCompletedEventArgs)(state));
                this.TryPassConsentScreenCompleted(this, new TryPassConsentScreenCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TryPassConsentScreenAsync(ZALNETRO.Enums.DeviceType deviceType, string deviceUdid) {
            this.TryPassConsentScreenAsync(deviceType, deviceUdid, null);
        }
        
        public void TryPassConsentScreenAsync(ZALNETRO.Enums.DeviceType deviceType, string deviceUdid, object userState) {
            if ((this.onBeginTryPassConsentScreenDelegate == null)) {
                this.onBeginTryPassConsentScreenDelegate = new System.ServiceModel.ClientBase<IRecoverySources>.BeginOperationDelegate(this.OnBeginTryPassConsentScreen);
            }
            if ((this.onEndTryPassConsentScreenDelegate == null)) {
                this.onEndTryPassConsentScreenDelegate = new System.ServiceModel.ClientBase<IRecoverySources>.EndOperationDelegate(this.OnEndTryPassConsentScreen);
            }
            if ((this.onTryPassConsentScreenCompletedDelegate == null)) {
                this.onTryPassConsentScreenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTryPassConsentScreenCompleted);
            }
            base.InvokeAsync(this.onBeginTryPassConsentScreenDelegate, new object[] {
                        deviceType,
                        deviceUdid}, this.onEndTryPassConsentScreenDelegate, this.onTryPassConsentScreenCompletedDelegate, userState);
        }
        
        public bool QueryItunesInstalled() {
            return base.Channel.QueryItunesInstalled();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginQueryItunesInstalled(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginQueryItunesInstalled(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndQueryItunesInstalled(System.IAsyncResult result) {
            return base.Channel.EndQueryItunesInstalled(result);
        }
        
        private System.IAsyncResult OnBeginQueryItunesInstalled(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginQueryItunesInstalled(callback, asyncState);
        }
        
        private object[] OnEndQueryItunesInstalled(System.IAsyncResult result) {
            bool retVal = this.EndQueryItunesInstalled(result);
            return new object[] {
                    retVal};
        }
        
        private void OnQueryItunesInstalledCompleted(object state) {
            if ((this.QueryItunesInstalledCompleted != null)) {
                System.ServiceModel.ClientBase<IRecoverySources>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IRecoverySources>.InvokeAsyncCompletedEventArgs)(state));
                this.QueryItunesInstalledCompleted(this, new QueryItunesInstalledCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void QueryItunesInstalledAsync() {
            this.QueryItunesInstalledAsync(null);
        }
        
        public void QueryItunesInstalledAsync(object userState) {
            if ((this.onBeginQueryItunesInstalledDelegate == null)) {
                this.onBeginQueryItunesInstalledDelegate = new System.ServiceModel.ClientBase<IRecoverySources>.BeginOperationDelegate(this.OnBeginQueryItunesInstalled);
            }
            if ((this.onEndQueryItunesInstalledDelegate == null)) {
                this.onEndQueryItunesInstalledDelegate = new System.ServiceModel.ClientBase<IRecoverySources>.EndOperationDelegate(this.OnEndQueryItunesInstalled);
            }
            if ((this.onQueryItunesInstalledCompletedDelegate == null)) {
                this.onQueryItunesInstalledCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnQueryItunesInstalledCompleted);
            }
            base.InvokeAsync(this.onBeginQueryItunesInstalledDelegate, null, this.onEndQueryItunesInstalledDelegate, this.onQueryItunesInstalledCompletedDelegate, userState);
        }
        
        public string QueryInstalledItunesVersion() {
            return base.Channel.QueryInstalledItunesVersion();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginQueryInstalledItunesVersion(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginQueryInstalledItunesVersion(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndQueryInstalledItunesVersion(System.IAsyncResult result) {
            return base.Channel.EndQueryInstalledItunesVersion(result);
        }
        
        private System.IAsyncResult OnBeginQueryInstalledItunesVersion(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginQueryInstalledItunesVersion(callback, asyncState);
        }
        
        private object[] OnEndQueryInstalledItunesVersion(System.IAsyncResult result) {
            string retVal = this.EndQueryInstalledItunesVersion(result);
            return new object[] {
                    retVal};
        }
        
        private void OnQueryInstalledItunesVersionCompleted(object state) {
            if ((this.QueryInstalledItunesVersionCompleted != null)) {
                System.ServiceModel.ClientBase<IRecoverySources>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IRecoverySources>.InvokeAsyncCompletedEventArgs)(state));
                this.QueryInstalledItunesVersionCompleted(this, new QueryInstalledItunesVersionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void QueryInstalledItunesVersionAsync() {
            this.QueryInstalledItunesVersionAsync(null);
        }
        
        public void QueryInstalledItunesVersionAsync(object userState) {
            if ((this.onBeginQueryInstalledItunesVersionDelegate == null)) {
                this.onBeginQueryInstalledItunesVersionDelegate = new System.ServiceModel.ClientBase<IRecoverySources>.BeginOperationDelegate(this.OnBeginQueryInstalledItunesVersion);
            }
            if ((this.onEndQueryInstalledItunesVersionDelegate == null)) {
                this.onEndQueryInstalledItunesVersionDelegate = new System.ServiceModel.ClientBase<IRecoverySources>.EndOperationDelegate(this.OnEndQueryInstalledItunesVersion);
            }
            if ((this.onQueryInstalledItunesVersionCompletedDelegate == null)) {
                this.onQueryInstalledItunesVersionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnQueryInstalledItunesVersionCompleted);
            }
            base.InvokeAsync(this.onBeginQueryInstalledItunesVersionDelegate, null, this.onEndQueryInstalledItunesVersionDelegate, this.onQueryInstalledItunesVersionCompletedDelegate, userState);
        }
        
        public bool TryAuthenticate(IcloudRequest request, string operationGuid) {
            return base.Channel.TryAuthenticate(request, operationGuid);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTryAuthenticate(IcloudRequest request, string operationGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTryAuthenticate(request, operationGuid, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndTryAuthenticate(System.IAsyncResult result) {
            return base.Channel.EndTryAuthenticate(result);
        }
        
        private System.IAsyncResult OnBeginTryAuthenticate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            IcloudRequest request = ((IcloudRequest)(inValues[0]));
            string operationGuid = ((string)(inValues[1]));
            return this.BeginTryAuthenticate(request, operationGuid, callback, asyncState);
        }
        
        private object[] OnEndTryAuthenticate(System.IAsyncResult result) {
            bool retVal = this.EndTryAuthenticate(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTryAuthenticateCompleted(object state) {
            if ((this.TryAuthenticateCompleted != null)) {
                System.ServiceModel.ClientBase<IRecoverySources>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IRecoverySources>.InvokeAsyncCompletedEventArgs)(state));
                this.TryAuthenticateCompleted(this, new TryAuthenticateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TryAuthenticateAsync(IcloudRequest request, string operationGuid) {
            this.TryAuthenticateAsync(request, operationGuid, null);
        }
        
        public void TryAuthenticateAsync(IcloudRequest request, string operationGuid, object userState) {
            if ((this.onBeginTryAuthenticateDelegate == null)) {
                this.onBeginTryAuthenticateDelegate = new System.ServiceModel.ClientBase<IRecoverySources>.BeginOperationDelegate(this.OnBeginTryAuthenticate);
            }
            if ((this.onEndTryAuthenticateDelegate == null)) {
                this.onEndTryAuthenticateDelegate = new System.ServiceModel.ClientBase<IRecoverySources>.EndOperationDelegate(this.OnEndTryAuthenticate);
            }
            if ((this.onTryAuthenticateCompletedDelegate == null)) {
                this.onTryAuthenticateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTryAuthenticateCompleted);
            }
            base.InvokeAsync(this.onBeginTryAuthenticateDelegate, new object[] {
                        request,
                        operationGuid}, this.onEndTryAuthenticateDelegate, this.onTryAuthenticateCompletedDelegate, userState);
        }
        
        public AppleBackupInfo[] GetIcloudBackups(IcloudRequest request, string operationGuid) {
            return base.Channel.GetIcloudBackups(request, operationGuid);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetIcloudBackups(IcloudRequest request, string operationGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetIcloudBackups(request, operationGuid, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public AppleBackupInfo[] EndGetIcloudBackups(System.IAsyncResult result) {
            return base.Channel.EndGetIcloudBackups(result);
        }
        
        private System.IAsyncResult OnBeginGetIcloudBackups(object[] inValues, System.AsyncCallback callback, object asyncState) {
            IcloudRequest request = ((IcloudRequest)(inValues[0]));
            string operationGuid = ((string)(inValues[1]));
            return this.BeginGetIcloudBackups(request, operationGuid, callback, asyncState);
        }
        
        private object[] OnEndGetIcloudBackups(System.IAsyncResult result) {
            AppleBackupInfo[] retVal = this.EndGetIcloudBackups(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetIcloudBackupsCompleted(object state) {
            if ((this.GetIcloudBackupsCompleted != null)) {
                System.ServiceModel.ClientBase<IRecoverySources>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IRecoverySources>.InvokeAsyncCompletedEventArgs)(state));
                this.GetIcloudBackupsCompleted(this, new GetIcloudBackupsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetIcloudBackupsAsync(IcloudRequest request, string operationGuid) {
            this.GetIcloudBackupsAsync(request, operationGuid, null);
        }
        
        public void GetIcloudBackupsAsync(IcloudRequest request, string operationGuid, object userState) {
            if ((this.onBeginGetIcloudBackupsDelegate == null)) {
                this.onBeginGetIcloudBackupsDelegate = new System.ServiceModel.ClientBase<IRecoverySources>.BeginOperationDelegate(this.OnBeginGetIcloudBackups);
            }
            if ((this.onEndGetIcloudBackupsDelegate == null)) {
                this.onEndGetIcloudBackupsDelegate = new System.ServiceModel.ClientBase<IRecoverySources>.EndOperationDelegate(this.OnEndGetIcloudBackups);
            }
            if ((this.onGetIcloudBackupsCompletedDelegate == null)) {
                this.onGetIcloudBackupsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetIcloudBackupsCompleted);
            }
            base.InvokeAsync(this.onBeginGetIcloudBackupsDelegate, new object[] {
                        request,
                        operationGuid}, this.onEndGetIcloudBackupsDelegate, this.onGetIcloudBackupsCompletedDelegate, userState);
        }
        
        public System.IO.DirectoryInfo DownloadIcloudBackup(IcloudOperationRequest request, string operationGuid) {
            return base.Channel.DownloadIcloudBackup(request, operationGuid);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDownloadIcloudBackup(IcloudOperationRequest request, string operationGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDownloadIcloudBackup(request, operationGuid, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IO.DirectoryInfo EndDownloadIcloudBackup(System.IAsyncResult result) {
            return base.Channel.EndDownloadIcloudBackup(result);
        }
        
        private System.IAsyncResult OnBeginDownloadIcloudBackup(object[] inValues, System.AsyncCallback callback, object asyncState) {
            IcloudOperationRequest request = ((IcloudOperationRequest)(inValues[0]));
            string operationGuid = ((string)(inValues[1]));
            return this.BeginDownloadIcloudBackup(request, operationGuid, callback, asyncState);
        }
        
        private object[] OnEndDownloadIcloudBackup(System.IAsyncResult result) {
            System.IO.DirectoryInfo retVal = this.EndDownloadIcloudBackup(result);
            return new object[] {
                    retVal};
        }
        
        private void OnDownloadIcloudBackupCompleted(object state) {
            if ((this.DownloadIcloudBackupCompleted != null)) {
                System.ServiceModel.ClientBase<IRecoverySources>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IRecoverySources>.InvokeAsyncCompletedEventArgs)(state));
                this.DownloadIcloudBackupCompleted(this, new DownloadIcloudBackupCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DownloadIcloudBackupAsync(IcloudOperationRequest request, string operationGuid) {
            this.DownloadIcloudBackupAsync(request, operationGuid, null);
        }
        
        public void DownloadIcloudBackupAsync(IcloudOperationRequest request, string operationGuid, object userState) {
            if ((this.onBeginDownloadIcloudBackupDelegate == null)) {
                this.onBeginDownloadIcloudBackupDelegate = new System.ServiceModel.ClientBase<IRecoverySources>.BeginOperationDelegate(this.OnBeginDownloadIcloudBackup);
            }
            if ((this.onEndDownloadIcloudBackupDelegate == null)) {
                this.onEndDownloadIcloudBackupDelegate = new System.ServiceModel.ClientBase<IRecoverySources>.EndOperationDelegate(this.OnEndDownloadIcloudBackup);
            }
            if ((this.onDownloadIcloudBackupCompletedDelegate == null)) {
                this.onDownloadIcloudBackupCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDownloadIcloudBackupCompleted);
            }
            base.InvokeAsync(this.onBeginDownloadIcloudBackupDelegate, new object[] {
                        request,
                        operationGuid}, this.onEndDownloadIcloudBackupDelegate, this.onDownloadIcloudBackupCompletedDelegate, userState);
        }
        
        public bool ValidateDevicePasscode(IdeviceDecryptOperationRequest request) {
            return base.Channel.ValidateDevicePasscode(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginValidateDevicePasscode(IdeviceDecryptOperationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginValidateDevicePasscode(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndValidateDevicePasscode(System.IAsyncResult result) {
            return base.Channel.EndValidateDevicePasscode(result);
        }
        
        private System.IAsyncResult OnBeginValidateDevicePasscode(object[] inValues, System.AsyncCallback callback, object asyncState) {
            IdeviceDecryptOperationRequest request = ((IdeviceDecryptOperationRequest)(inValues[0]));
            return this.BeginValidateDevicePasscode(request, callback, asyncState);
        }
        
        private object[] OnEndValidateDevicePasscode(System.IAsyncResult result) {
            bool retVal = this.EndValidateDevicePasscode(result);
            return new object[] {
                    retVal};
        }
        
        private void OnValidateDevicePasscodeCompleted(object state) {
            if ((this.ValidateDevicePasscodeCompleted != null)) {
                System.ServiceModel.ClientBase<IRecoverySources>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IRecoverySources>.InvokeAsyncCompletedEventArgs)(state));
                this.ValidateDevicePasscodeCompleted(this, new ValidateDevicePasscodeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ValidateDevicePasscodeAsync(IdeviceDecryptOperationRequest request) {
            this.ValidateDevicePasscodeAsync(request, null);
        }
        
        public void ValidateDevicePasscodeAsync(IdeviceDecryptOperationRequest request, object userState) {
            if ((this.onBeginValidateDevicePasscodeDelegate == null)) {
                this.onBeginValidateDevicePasscodeDelegate = new System.ServiceModel.ClientBase<IRecoverySources>.BeginOperationDelegate(this.OnBeginValidateDevicePasscode);
            }
            if ((this.onEndValidateDevicePasscodeDelegate == null)) {
                this.onEndValidateDevicePasscodeDelegate = new System.ServiceModel.ClientBase<IRecoverySources>.EndOperationDelegate(this.OnEndValidateDevicePasscode);
            }
            if ((this.onValidateDevicePasscodeCompletedDelegate == null)) {
                this.onValidateDevicePasscodeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnValidateDevicePasscodeCompleted);
            }
            base.InvokeAsync(this.onBeginValidateDevicePasscodeDelegate, new object[] {
                        request}, this.onEndValidateDevicePasscodeDelegate, this.onValidateDevicePasscodeCompletedDelegate, userState);
        }

        public bool ValidateItunesPasscode(IdeviceDecryptOperationRequest request) {
            return base.Channel.ValidateItunesPasscode(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginValidateItunesPasscode(IdeviceDecryptOperationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginValidateItunesPasscode(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndValidateItunesPasscode(System.IAsyncResult result) {
            return base.Channel.EndValidateItunesPasscode(result);
        }

        private System.IAsyncResult OnBeginValidateItunesPasscode(object[] inValues, System.AsyncCallback callback, object asyncState) {
            IdeviceDecryptOperationRequest request = ((IdeviceDecryptOperationRequest)(inValues[0]));
            return this.BeginValidateItunesPasscode(request, callback, asyncState);
        }

        private object[] OnEndValidateItunesPasscode(System.IAsyncResult result) {
            bool retVal = this.EndValidateItunesPasscode(result);
            return new object[] {
                    retVal};
        }

        private void OnValidateItunesPasscodeCompleted(object state) {
            if ((this.ValidateItunesPasscodeCompleted != null)) {
                System.ServiceModel.ClientBase<IRecoverySources>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IRecoverySources>.InvokeAsyncCompletedEventArgs)(state));
                this.ValidateItunesPasscodeCompleted(this, new ValidateItunesPasscodeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void ValidateItunesPasscodeAsync(IdeviceDecryptOperationRequest request) {
            this.ValidateItunesPasscodeAsync(request, null);
        }

        public void ValidateItunesPasscodeAsync(IdeviceDecryptOperationRequest request, object userState) {
            if ((this.onBeginValidateItunesPasscodeDelegate == null)) {
                this.onBeginValidateItunesPasscodeDelegate = new System.ServiceModel.ClientBase<IRecoverySources>.BeginOperationDelegate(this.OnBeginValidateItunesPasscode);
            }
            if ((this.onEndValidateItunesPasscodeDelegate == null)) {
                this.onEndValidateItunesPasscodeDelegate = new System.ServiceModel.ClientBase<IRecoverySources>.EndOperationDelegate(this.OnEndValidateItunesPasscode);
            }
            if ((this.onValidateItunesPasscodeCompletedDelegate == null)) {
                this.onValidateItunesPasscodeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnValidateItunesPasscodeCompleted);
            }
            base.InvokeAsync(this.onBeginValidateItunesPasscodeDelegate, new object[] {
                        request}, this.onEndValidateItunesPasscodeDelegate, this.onValidateItunesPasscodeCompletedDelegate, userState);
        }

        public bool CheckRootAccess(ZALNETRO.Enums.DeviceType deviceType, string deviceUdid) {
            return base.Channel.CheckRootAccess(deviceType, deviceUdid);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCheckRootAccess(ZALNETRO.Enums.DeviceType deviceType, string deviceUdid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCheckRootAccess(deviceType, deviceUdid, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndCheckRootAccess(System.IAsyncResult result) {
            return base.Channel.EndCheckRootAccess(result);
        }

        private System.IAsyncResult OnBeginCheckRootAccess(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ZALNETRO.Enums.DeviceType deviceType = ((ZALNETRO.Enums.DeviceType)(inValues[0]));
            string deviceUdid = ((string)(inValues[1]));
            return this.BeginCheckRootAccess(deviceType, deviceUdid, callback, asyncState);
        }

        private object[] OnEndCheckRootAccess(System.IAsyncResult result) {
            bool retVal = this.EndCheckRootAccess(result);
            return new object[] {
                    retVal};
        }

        private void OnCheckRootAccessCompleted(object state) {
            if ((this.CheckRootAccessCompleted != null)) {
                System.ServiceModel.ClientBase<IRecoverySources>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IRecoverySources>.InvokeAsyncCompletedEventArgs)(state));
                this.CheckRootAccessCompleted(this, new CheckRootAccessCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void CheckRootAccessAsync(ZALNETRO.Enums.DeviceType deviceType, string deviceUdid) {
            this.CheckRootAccessAsync(deviceType, deviceUdid, null);
        }

        public void CheckRootAccessAsync(ZALNETRO.Enums.DeviceType deviceType, string deviceUdid, object userState) {
            if ((this.onBeginCheckRootAccessDelegate == null)) {
                this.onBeginCheckRootAccessDelegate = new System.ServiceModel.ClientBase<IRecoverySources>.BeginOperationDelegate(this.OnBeginCheckRootAccess);
            }
            if ((this.onEndCheckRootAccessDelegate == null)) {
                this.onEndCheckRootAccessDelegate = new System.ServiceModel.ClientBase<IRecoverySources>.EndOperationDelegate(this.OnEndCheckRootAccess);
            }
            if ((this.onCheckRootAccessCompletedDelegate == null)) {
                this.onCheckRootAccessCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCheckRootAccessCompleted);
            }
            base.InvokeAsync(this.onBeginCheckRootAccessDelegate, new object[] {
                        deviceType,
                        deviceUdid}, this.onEndCheckRootAccessDelegate, this.onCheckRootAccessCompletedDelegate, userState);
        }
        
        public bool QueryIphoneBackupEncrypted(IdeviceOperationRequest request) {
            return base.Channel.QueryIphoneBackupEncrypted(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginQueryIphoneBackupEncrypted(IdeviceOperationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginQueryIphoneBackupEncrypted(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndQueryIphoneBackupEncrypted(System.IAsyncResult result) {
            return base.Channel.EndQueryIphoneBackupEncrypted(result);
        }
        
        private System.IAsyncResult OnBeginQueryIphoneBackupEncrypted(object[] inValues, System.AsyncCallback callback, object asyncState) {
            IdeviceOperationRequest request = ((IdeviceOperationRequest)(inValues[0]));
            return this.BeginQueryIphoneBackupEncrypted(request, callback, asyncState);
        }
        
        private object[] OnEndQueryIphoneBackupEncrypted(System.IAsyncResult result) {
            bool retVal = this.EndQueryIphoneBackupEncrypted(result);
            return new object[] {
                    retVal};
        }
        
        private void OnQueryIphoneBackupEncryptedCompleted(object state) {
            if ((this.QueryIphoneBackupEncryptedCompleted != null)) {
                System.ServiceModel.ClientBase<IRecoverySources>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IRecoverySources>.InvokeAsyncCompletedEventArgs)(state));
                this.QueryIphoneBackupEncryptedCompleted(this, new QueryIphoneBackupEncryptedCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void QueryIphoneBackupEncryptedAsync(IdeviceOperationRequest request) {
            this.QueryIphoneBackupEncryptedAsync(request, null);
        }
        
        public void QueryIphoneBackupEncryptedAsync(IdeviceOperationRequest request, object userState) {
            if ((this.onBeginQueryIphoneBackupEncryptedDelegate == null)) {
                this.onBeginQueryIphoneBackupEncryptedDelegate = new System.ServiceModel.ClientBase<IRecoverySources>.BeginOperationDelegate(this.OnBeginQueryIphoneBackupEncrypted);
            }
            if ((this.onEndQueryIphoneBackupEncryptedDelegate == null)) {
                this.onEndQueryIphoneBackupEncryptedDelegate = new System.ServiceModel.ClientBase<IRecoverySources>.EndOperationDelegate(this.OnEndQueryIphoneBackupEncrypted);
            }
            if ((this.onQueryIphoneBackupEncryptedCompletedDelegate == null)) {
                this.onQueryIphoneBackupEncryptedCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnQueryIphoneBackupEncryptedCompleted);
            }
            base.InvokeAsync(this.onBeginQueryIphoneBackupEncryptedDelegate, new object[] {
                        request}, this.onEndQueryIphoneBackupEncryptedDelegate, this.onQueryIphoneBackupEncryptedCompletedDelegate, userState);
        }

        public bool QueryItunesBackupEncrypted(IdeviceDecryptOperationRequest request) {
            return base.Channel.QueryItunesBackupEncrypted(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginQueryItunesBackupEncrypted(IdeviceDecryptOperationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginQueryItunesBackupEncrypted(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndQueryItunesBackupEncrypted(System.IAsyncResult result) {
            return base.Channel.EndQueryItunesBackupEncrypted(result);
        }

        private System.IAsyncResult OnBeginQueryItunesBackupEncrypted(object[] inValues, System.AsyncCallback callback, object asyncState) {
            IdeviceDecryptOperationRequest request = ((IdeviceDecryptOperationRequest)(inValues[0]));
            return this.BeginQueryItunesBackupEncrypted(request, callback, asyncState);
        }

        private object[] OnEndQueryItunesBackupEncrypted(System.IAsyncResult result) {
            bool retVal = this.EndQueryItunesBackupEncrypted(result);
            return new object[] {
                    retVal};
        }

        private void OnQueryItunesBackupEncryptedCompleted(object state) {
            if ((this.QueryItunesBackupEncryptedCompleted != null)) {
                System.ServiceModel.ClientBase<IRecoverySources>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IRecoverySources>.InvokeAsyncCompletedEventArgs)(state));
                this.QueryItunesBackupEncryptedCompleted(this, new QueryItunesBackupEncryptedCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void QueryItunesBackupEncryptedAsync(IdeviceDecryptOperationRequest request) {
            this.QueryItunesBackupEncryptedAsync(request, null);
        }

        public void QueryItunesBackupEncryptedAsync(IdeviceDecryptOperationRequest request, object userState) {
            if ((this.onBeginQueryItunesBackupEncryptedDelegate == null)) {
                this.onBeginQueryItunesBackupEncryptedDelegate = new System.ServiceModel.ClientBase<IRecoverySources>.BeginOperationDelegate(this.OnBeginQueryItunesBackupEncrypted);
            }
            if ((this.onEndQueryItunesBackupEncryptedDelegate == null)) {
                this.onEndQueryItunesBackupEncryptedDelegate = new System.ServiceModel.ClientBase<IRecoverySources>.EndOperationDelegate(this.OnEndQueryItunesBackupEncrypted);
            }
            if ((this.onQueryItunesBackupEncryptedCompletedDelegate == null)) {
                this.onQueryItunesBackupEncryptedCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnQueryItunesBackupEncryptedCompleted);
            }
            base.InvokeAsync(this.onBeginQueryItunesBackupEncryptedDelegate, new object[] {
                        request}, this.onEndQueryItunesBackupEncryptedDelegate, this.onQueryItunesBackupEncryptedCompletedDelegate, userState);
        }
        
        public System.IO.DirectoryInfo DecryptIphoneBackup(IdeviceDecryptOperationRequest request, string operationGuid) {
            return base.Channel.DecryptIphoneBackup(request, operationGuid);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDecryptIphoneBackup(IdeviceDecryptOperationRequest request, string operationGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDecryptIphoneBackup(request, operationGuid, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IO.DirectoryInfo EndDecryptIphoneBackup(System.IAsyncResult result) {
            return base.Channel.EndDecryptIphoneBackup(result);
        }
        
        private System.IAsyncResult OnBeginDecryptIphoneBackup(object[] inValues, System.AsyncCallback callback, object asyncState) {
            IdeviceDecryptOperationRequest request = ((IdeviceDecryptOperationRequest)(inValues[0]));
            string operationGuid = ((string)(inValues[1]));
            return this.BeginDecryptIphoneBackup(request, operationGuid, callback, asyncState);
        }
        
        private object[] OnEndDecryptIphoneBackup(System.IAsyncResult result) {
            System.IO.DirectoryInfo retVal = this.EndDecryptIphoneBackup(result);
            return new object[] {
                    retVal};
        }
        
        private void OnDecryptIphoneBackupCompleted(object state) {
            if ((this.DecryptIphoneBackupCompleted != null)) {
                System.ServiceModel.ClientBase<IRecoverySources>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IRecoverySources>.InvokeAsyncCompletedEventArgs)(state));
                this.DecryptIphoneBackupCompleted(this, new DecryptIphoneBackupCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DecryptIphoneBackupAsync(IdeviceDecryptOperationRequest request, string operationGuid) {
            this.DecryptIphoneBackupAsync(request, operationGuid, null);
        }
        
        public void DecryptIphoneBackupAsync(IdeviceDecryptOperationRequest request, string operationGuid, object userState) {
            if ((this.onBeginDecryptIphoneBackupDelegate == null)) {
                this.onBeginDecryptIphoneBackupDelegate = new System.ServiceModel.ClientBase<IRecoverySources>.BeginOperationDelegate(this.OnBeginDecryptIphoneBackup);
            }
            if ((this.onEndDecryptIphoneBackupDelegate == null)) {
                this.onEndDecryptIphoneBackupDelegate = new System.ServiceModel.ClientBase<IRecoverySources>.EndOperationDelegate(this.OnEndDecryptIphoneBackup);
            }
            if ((this.onDecryptIphoneBackupCompletedDelegate == null)) {
                this.onDecryptIphoneBackupCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDecryptIphoneBackupCompleted);
            }
            base.InvokeAsync(this.onBeginDecryptIphoneBackupDelegate, new object[] {
                        request,
                        operationGuid}, this.onEndDecryptIphoneBackupDelegate, this.onDecryptIphoneBackupCompletedDelegate, userState);
        }

        public System.IO.DirectoryInfo DownloadBackup(IdeviceOperationRequest request, string operationGuid) {
            return base.Channel.DownloadBackup(request, operationGuid);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDownloadBackup(IdeviceOperationRequest request, string operationGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDownloadBackup(request, operationGuid, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IO.DirectoryInfo EndDownloadBackup(System.IAsyncResult result) {
            return base.Channel.EndDownloadBackup(result);
        }

        private System.IAsyncResult OnBeginDownloadBackup(object[] inValues, System.AsyncCallback callback, object asyncState) {
            IdeviceOperationRequest request = ((IdeviceOperationRequest)(inValues[0]));
            string operationGuid = ((string)(inValues[1]));
            return this.BeginDownloadBackup(request, operationGuid, callback, asyncState);
        }

        private object[] OnEndDownloadBackup(System.IAsyncResult result) {
            System.IO.DirectoryInfo retVal = this.EndDownloadBackup(result);
            return new object[] {
                    retVal};
        }

        private void OnDownloadBackupCompleted(object state) {
            if ((this.DownloadBackupCompleted != null)) {
                System.ServiceModel.ClientBase<IRecoverySources>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IRecoverySources>.InvokeAsyncCompletedEventArgs)(state));
                this.DownloadBackupCompleted(this, new DownloadBackupCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void DownloadBackupAsync(IdeviceOperationRequest request, string operationGuid) {
            this.DownloadBackupAsync(request, operationGuid, null);
        }

        public void DownloadBackupAsync(IdeviceOperationRequest request, string operationGuid, object userState) {
            if ((this.onBeginDownloadBackupDelegate == null)) {
                this.onBeginDownloadBackupDelegate = new System.ServiceModel.ClientBase<IRecoverySources>.BeginOperationDelegate(this.OnBeginDownloadBackup);
            }
            if ((this.onEndDownloadBackupDelegate == null)) {
                this.onEndDownloadBackupDelegate = new System.ServiceModel.ClientBase<IRecoverySources>.EndOperationDelegate(this.OnEndDownloadBackup);
            }
            if ((this.onDownloadBackupCompletedDelegate == null)) {
                this.onDownloadBackupCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDownloadBackupCompleted);
            }
            base.InvokeAsync(this.onBeginDownloadBackupDelegate, new object[] {
                        request,
                        operationGuid}, this.onEndDownloadBackupDelegate, this.onDownloadBackupCompletedDelegate, userState);
        }

        public void DeleteBackupData(System.IO.DirectoryInfo backupLocation) {
            base.Channel.DeleteBackupData(backupLocation);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteBackupData(System.IO.DirectoryInfo backupLocation, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteBackupData(backupLocation, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDeleteBackupData(System.IAsyncResult result) {
            base.Channel.EndDeleteBackupData(result);
        }

        private System.IAsyncResult OnBeginDeleteBackupData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.IO.DirectoryInfo backupLocation = ((System.IO.DirectoryInfo)(inValues[0]));
            return this.BeginDeleteBackupData(backupLocation, callback, asyncState);
        }

        private object[] OnEndDeleteBackupData(System.IAsyncResult result) {
            this.EndDeleteBackupData(result);
            return null;
        }

        private void OnDeleteBackupDataCompleted(object state) {
            if ((this.DeleteBackupDataCompleted != null)) {
                System.ServiceModel.ClientBase<IRecoverySources>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IRecoverySources>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteBackupDataCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        public void DeleteBackupDataAsync(System.IO.DirectoryInfo backupLocation) {
            this.DeleteBackupDataAsync(backupLocation, null);
        }

        public void DeleteBackupDataAsync(System.IO.DirectoryInfo backupLocation, object userState) {
            if ((this.onBeginDeleteBackupDataDelegate == null)) {
                this.onBeginDeleteBackupDataDelegate = new System.ServiceModel.ClientBase<IRecoverySources>.BeginOperationDelegate(this.OnBeginDeleteBackupData);
            }
            if ((this.onEndDeleteBackupDataDelegate == null)) {
                this.onEndDeleteBackupDataDelegate = new System.ServiceModel.ClientBase<IRecoverySources>.EndOperationDelegate(this.OnEndDeleteBackupData);
            }
            if ((this.onDeleteBackupDataCompletedDelegate == null)) {
                this.onDeleteBackupDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteBackupDataCompleted);
            }
            base.InvokeAsync(this.onBeginDeleteBackupDataDelegate, new object[] {
                        backupLocation}, this.onEndDeleteBackupDataDelegate, this.onDeleteBackupDataCompletedDelegate, userState);
        }
        
        public void CancelRecoverySourcesOperation(string operationGuid) {
            base.Channel.CancelRecoverySourcesOperation(operationGuid);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCancelRecoverySourcesOperation(string operationGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCancelRecoverySourcesOperation(operationGuid, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndCancelRecoverySourcesOperation(System.IAsyncResult result) {
            base.Channel.EndCancelRecoverySourcesOperation(result);
        }
        
        private System.IAsyncResult OnBeginCancelRecoverySourcesOperation(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string operationGuid = ((string)(inValues[0]));
            return this.BeginCancelRecoverySourcesOperation(operationGuid, callback, asyncState);
        }
        
        private object[] OnEndCancelRecoverySourcesOperation(System.IAsyncResult result) {
            this.EndCancelRecoverySourcesOperation(result);
            return null;
        }
        
        private void OnCancelRecoverySourcesOperationCompleted(object state) {
            if ((this.CancelRecoverySourcesOperationCompleted != null)) {
                System.ServiceModel.ClientBase<IRecoverySources>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IRecoverySources>.InvokeAsyncCompletedEventArgs)(state));
                this.CancelRecoverySourcesOperationCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CancelRecoverySourcesOperationAsync(string operationGuid) {
            this.CancelRecoverySourcesOperationAsync(operationGuid, null);
        }
        
        public void CancelRecoverySourcesOperationAsync(string operationGuid, object userState) {
            if ((this.onBeginCancelRecoverySourcesOperationDelegate == null)) {
                this.onBeginCancelRecoverySourcesOperationDelegate = new System.ServiceModel.ClientBase<IRecoverySources>.BeginOperationDelegate(this.OnBeginCancelRecoverySourcesOperation);
            }
            if ((this.onEndCancelRecoverySourcesOperationDelegate == null)) {
                this.onEndCancelRecoverySourcesOperationDelegate = new System.ServiceModel.ClientBase<IRecoverySources>.EndOperationDelegate(this.OnEndCancelRecoverySourcesOperation);
            }
            if ((this.onCancelRecoverySourcesOperationCompletedDelegate == null)) {
                this.onCancelRecoverySourcesOperationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCancelRecoverySourcesOperationCompleted);
            }
            base.InvokeAsync(this.onBeginCancelRecoverySourcesOperationDelegate, new object[] {
                        operationGuid}, this.onEndCancelRecoverySourcesOperationDelegate, this.onCancelRecoverySourcesOperationCompletedDelegate, userState);
        }

        public AppBackupSize[] GetAppBackupsSizes(GetBackupSizeRequest request, string operationGuid) {
            return base.Channel.GetAppBackupsSizes(request, operationGuid);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetAppBackupsSizes(GetBackupSizeRequest request, string operationGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAppBackupsSizes(request, operationGuid, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public AppBackupSize[] EndGetAppBackupsSizes(System.IAsyncResult result) {
            return base.Channel.EndGetAppBackupsSizes(result);
        }

        private System.IAsyncResult OnBeginGetAppBackupsSizes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetBackupSizeRequest request = ((GetBackupSizeRequest)(inValues[0]));
            string operationGuid = ((string)(inValues[1]));
            return this.BeginGetAppBackupsSizes(request, operationGuid, callback, asyncState);
        }

        private object[] OnEndGetAppBackupsSizes(System.IAsyncResult result) {
            AppBackupSize[] retVal = this.EndGetAppBackupsSizes(result);
            return new object[] {
                    retVal};
        }

        private void OnGetAppBackupsSizesCompleted(object state) {
            if ((this.GetAppBackupsSizesCompleted != null)) {
                System.ServiceModel.ClientBase<IRecoverySources>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IRecoverySources>.InvokeAsyncCompletedEventArgs)(state));
                this.GetAppBackupsSizesCompleted(this, new GetAppBackupsSizesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetAppBackupsSizesAsync(GetBackupSizeRequest request, string operationGuid) {
            this.GetAppBackupsSizesAsync(request, operationGuid, null);
        }

        public void GetAppBackupsSizesAsync(GetBackupSizeRequest request, string operationGuid, object userState) {
            if ((this.onBeginGetAppBackupsSizesDelegate == null)) {
                this.onBeginGetAppBackupsSizesDelegate = new System.ServiceModel.ClientBase<IRecoverySources>.BeginOperationDelegate(this.OnBeginGetAppBackupsSizes);
            }
            if ((this.onEndGetAppBackupsSizesDelegate == null)) {
                this.onEndGetAppBackupsSizesDelegate = new System.ServiceModel.ClientBase<IRecoverySources>.EndOperationDelegate(this.OnEndGetAppBackupsSizes);
            }
            if ((this.onGetAppBackupsSizesCompletedDelegate == null)) {
                this.onGetAppBackupsSizesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAppBackupsSizesCompleted);
            }
            base.InvokeAsync(this.onBeginGetAppBackupsSizesDelegate, new object[] {
                        request,
                        operationGuid}, this.onEndGetAppBackupsSizesDelegate, this.onGetAppBackupsSizesCompletedDelegate, userState);
        }
    }
}
#pragma warning restore 1591
