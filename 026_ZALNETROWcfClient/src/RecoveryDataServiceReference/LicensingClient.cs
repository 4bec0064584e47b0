namespace ZALNETRO.WcfClient.RecoveryDataServiceReference {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class LicensingClient : System.ServiceModel.ClientBase<ZALNETRO.WcfClient.RecoveryDataServiceReference.ILicensing>, ZALNETRO.WcfClient.RecoveryDataServiceReference.ILicensing {
        
        private System.ServiceModel.ClientBase<ZALNETRO.WcfClient.RecoveryDataServiceReference.ILicensing>.BeginOperationDelegate onBeginCheckLicenseDelegate;
        
        private System.ServiceModel.ClientBase<ZALNETRO.WcfClient.RecoveryDataServiceReference.ILicensing>.EndOperationDelegate onEndCheckLicenseDelegate;
        
        private System.Threading.SendOrPostCallback onCheckLicenseCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ZALNETRO.WcfClient.RecoveryDataServiceReference.ILicensing>.BeginOperationDelegate onBeginIsLicenseExpiredDelegate;
        
        private System.ServiceModel.ClientBase<ZALNETRO.WcfClient.RecoveryDataServiceReference.ILicensing>.EndOperationDelegate onEndIsLicenseExpiredDelegate;
        
        private System.Threading.SendOrPostCallback onIsLicenseExpiredCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ZALNETRO.WcfClient.RecoveryDataServiceReference.ILicensing>.BeginOperationDelegate onBeginGetSlotAvailableNumberDelegate;
        
        private System.ServiceModel.ClientBase<ZALNETRO.WcfClient.RecoveryDataServiceReference.ILicensing>.EndOperationDelegate onEndGetSlotAvailableNumberDelegate;
        
        private System.Threading.SendOrPostCallback onGetSlotAvailableNumberCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ZALNETRO.WcfClient.RecoveryDataServiceReference.ILicensing>.BeginOperationDelegate onBeginActivateDelegate;
        
        private System.ServiceModel.ClientBase<ZALNETRO.WcfClient.RecoveryDataServiceReference.ILicensing>.EndOperationDelegate onEndActivateDelegate;
        
        private System.Threading.SendOrPostCallback onActivateCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ZALNETRO.WcfClient.RecoveryDataServiceReference.ILicensing>.BeginOperationDelegate onBeginClearLicenseInfoDelegate;
        
        private System.ServiceModel.ClientBase<ZALNETRO.WcfClient.RecoveryDataServiceReference.ILicensing>.EndOperationDelegate onEndClearLicenseInfoDelegate;
        
        private System.Threading.SendOrPostCallback onClearLicenseInfoCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ZALNETRO.WcfClient.RecoveryDataServiceReference.ILicensing>.BeginOperationDelegate onBeginRegisterDeviceDelegate;
        
        private System.ServiceModel.ClientBase<ZALNETRO.WcfClient.RecoveryDataServiceReference.ILicensing>.EndOperationDelegate onEndRegisterDeviceDelegate;
        
        private System.Threading.SendOrPostCallback onRegisterDeviceCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ZALNETRO.WcfClient.RecoveryDataServiceReference.ILicensing>.BeginOperationDelegate onBeginIsDeviceRegisteredDelegate;
        
        private System.ServiceModel.ClientBase<ZALNETRO.WcfClient.RecoveryDataServiceReference.ILicensing>.EndOperationDelegate onEndIsDeviceRegisteredDelegate;
        
        private System.Threading.SendOrPostCallback onIsDeviceRegisteredCompletedDelegate;

        public LicensingClient() {
        }
        
        public LicensingClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public LicensingClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LicensingClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LicensingClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public event System.EventHandler<CheckLicenseCompletedEventArgs> CheckLicenseCompleted;
        
        public event System.EventHandler<IsLicenseExpiredCompletedEventArgs> IsLicenseExpiredCompleted;
        
        public event System.EventHandler<GetSlotAvailableNumberCompletedEventArgs> GetSlotAvailableNumberCompleted;
        
        public event System.EventHandler<ActivateCompletedEventArgs> ActivateCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ClearLicenseInfoCompleted;
        
        public event System.EventHandler<RegisterDeviceCompletedEventArgs> RegisterDeviceCompleted;
        
        public event System.EventHandler<IsDeviceRegisteredCompletedEventArgs> IsDeviceRegisteredCompleted;
        
        public ZALNETRO.WcfClient.RecoveryDataServiceReference.LicenseData CheckLicense() {
            return base.Channel.CheckLicense();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCheckLicense(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCheckLicense(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ZALNETRO.WcfClient.RecoveryDataServiceReference.LicenseData EndCheckLicense(System.IAsyncResult result) {
            return base.Channel.EndCheckLicense(result);
        }
        
        private System.IAsyncResult OnBeginCheckLicense(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginCheckLicense(callback, asyncState);
        }
        
        private object[] OnEndCheckLicense(System.IAsyncResult result) {
            ZALNETRO.WcfClient.RecoveryDataServiceReference.LicenseData retVal = this.EndCheckLicense(result);
            return new object[] {
                    retVal};
        }
        
        private void OnCheckLicenseCompleted(object state) {
            if ((this.CheckLicenseCompleted != null)) {
                System.ServiceModel.ClientBase<ZALNETRO.WcfClient.RecoveryDataServiceReference.ILicensing>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ZALNETRO.WcfClient.RecoveryDataServiceReference.ILicensing>.InvokeAsyncCompletedEventArgs)(state));
                this.CheckLicenseCompleted(this, new CheckLicenseCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CheckLicenseAsync() {
            this.CheckLicenseAsync(null);
        }
        
        public void CheckLicenseAsync(object userState) {
            if ((this.onBeginCheckLicenseDelegate == null)) {
                this.onBeginCheckLicenseDelegate = new System.ServiceModel.ClientBase<ZALNETRO.WcfClient.RecoveryDataServiceReference.ILicensing>.BeginOperationDelegate(this.OnBeginCheckLicense);
            }
            if ((this.onEndCheckLicenseDelegate == null)) {
                this.onEndCheckLicenseDelegate = new System.ServiceModel.ClientBase<ZALNETRO.WcfClient.RecoveryDataServiceReference.ILicensing>.EndOperationDelegate(this.OnEndCheckLicense);
            }
            if ((this.onCheckLicenseCompletedDelegate == null)) {
                this.onCheckLicenseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCheckLicenseCompleted);
            }
            base.InvokeAsync(this.onBeginCheckLicenseDelegate, null, this.onEndCheckLicenseDelegate, this.onCheckLicenseCompletedDelegate, userState);
        }
        
        public bool IsLicenseExpired() {
            return base.Channel.IsLicenseExpired();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginIsLicenseExpired(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginIsLicenseExpired(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndIsLicenseExpired(System.IAsyncResult result) {
            return base.Channel.EndIsLicenseExpired(result);
        }
        
        private System.IAsyncResult OnBeginIsLicenseExpired(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginIsLicenseExpired(callback, asyncState);
        }
        
        private object[] OnEndIsLicenseExpired(System.IAsyncResult result) {
            bool retVal = this.EndIsLicenseExpired(result);
            return new object[] {
                    retVal};
        }
        
        private void OnIsLicenseExpiredCompleted(object state) {
            if ((this.IsLicenseExpiredCompleted != null)) {
                System.ServiceModel.ClientBase<ZALNETRO.WcfClient.RecoveryDataServiceReference.ILicensing>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ZALNETRO.WcfClient.RecoveryDataServiceReference.ILicensing>.InvokeAsyncCompletedEventArgs)(state));
                this.IsLicenseExpiredCompleted(this, new IsLicenseExpiredCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void IsLicenseExpiredAsync() {
            this.IsLicenseExpiredAsync(null);
        }
        
        public void IsLicenseExpiredAsync(object userState) {
            if ((this.onBeginIsLicenseExpiredDelegate == null)) {
                this.onBeginIsLicenseExpiredDelegate = new System.ServiceModel.ClientBase<ZALNETRO.WcfClient.RecoveryDataServiceReference.ILicensing>.BeginOperationDelegate(this.OnBeginIsLicenseExpired);
            }
            if ((this.onEndIsLicenseExpiredDelegate == null)) {
                this.onEndIsLicenseExpiredDelegate = new System.ServiceModel.ClientBase<ZALNETRO.WcfClient.RecoveryDataServiceReference.ILicensing>.EndOperationDelegate(this.OnEndIsLicenseExpired);
            }
            if ((this.onIsLicenseExpiredCompletedDelegate == null)) {
                this.onIsLicenseExpiredCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnIsLicenseExpiredCompleted);
            }
            base.InvokeAsync(this.onBeginIsLicenseExpiredDelegate, null, this.onEndIsLicenseExpiredDelegate, this.onIsLicenseExpiredCompletedDelegate, userState);
        }
        
        public System.Nullable<int> GetSlotAvailableNumber() {
            return base.Channel.GetSlotAvailableNumber();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSlotAvailableNumber(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSlotAvailableNumber(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Nullable<int> EndGetSlotAvailableNumber(System.IAsyncResult result) {
            return base.Channel.EndGetSlotAvailableNumber(result);
        }
        
        private System.IAsyncResult OnBeginGetSlotAvailableNumber(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetSlotAvailableNumber(callback, asyncState);
        }
        
        private object[] OnEndGetSlotAvailableNumber(System.IAsyncResult result) {
            System.Nullable<int> retVal = this.EndGetSlotAvailableNumber(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetSlotAvailableNumberCompleted(object state) {
            if ((this.GetSlotAvailableNumberCompleted != null)) {
                System.ServiceModel.ClientBase<ZALNETRO.WcfClient.RecoveryDataServiceReference.ILicensing>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ZALNETRO.WcfClient.RecoveryDataServiceReference.ILicensing>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSlotAvailableNumberCompleted(this, new GetSlotAvailableNumberCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetSlotAvailableNumberAsync() {
            this.GetSlotAvailableNumberAsync(null);
        }
        
        public void GetSlotAvailableNumberAsync(object userState) {
            if ((this.onBeginGetSlotAvailableNumberDelegate == null)) {
                this.onBeginGetSlotAvailableNumberDelegate = new System.ServiceModel.ClientBase<ZALNETRO.WcfClient.RecoveryDataServiceReference.ILicensing>.BeginOperationDelegate(this.OnBeginGetSlotAvailableNumber);
            }
            if ((this.onEndGetSlotAvailableNumberDelegate == null)) {
                this.onEndGetSlotAvailableNumberDelegate = new System.ServiceModel.ClientBase<ZALNETRO.WcfClient.RecoveryDataServiceReference.ILicensing>.EndOperationDelegate(this.OnEndGetSlotAvailableNumber);
            }
            if ((this.onGetSlotAvailableNumberCompletedDelegate == null)) {
                this.onGetSlotAvailableNumberCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSlotAvailableNumberCompleted);
            }
            base.InvokeAsync(this.onBeginGetSlotAvailableNumberDelegate, null, this.onEndGetSlotAvailableNumberDelegate, this.onGetSlotAvailableNumberCompletedDelegate, userState);
        }
        
        public ZALNETRO.WcfClient.RecoveryDataServiceReference.LicenseData Activate(string activationCode) {
            return base.Channel.Activate(activationCode);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginActivate(string activationCode, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginActivate(activationCode, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ZALNETRO.WcfClient.RecoveryDataServiceReference.LicenseData EndActivate(System.IAsyncResult result) {
            return base.Channel.EndActivate(result);
        }
        
        private System.IAsyncResult OnBeginActivate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string activationCode = ((string)(inValues[0]));
            return this.BeginActivate(activationCode, callback, asyncState);
        }
        
        private object[] OnEndActivate(System.IAsyncResult result) {
            ZALNETRO.WcfClient.RecoveryDataServiceReference.LicenseData retVal = this.EndActivate(result);
            return new object[] {
                    retVal};
        }
        
        private void OnActivateCompleted(object state) {
            if ((this.ActivateCompleted != null)) {
                System.ServiceModel.ClientBase<ZALNETRO.WcfClient.RecoveryDataServiceReference.ILicensing>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ZALNETRO.WcfClient.RecoveryDataServiceReference.ILicensing>.InvokeAsyncCompletedEventArgs)(state));
                this.ActivateCompleted(this, new ActivateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ActivateAsync(string activationCode) {
            this.ActivateAsync(activationCode, null);
        }
        
        public void ActivateAsync(string activationCode, object userState) {
            if ((this.onBeginActivateDelegate == null)) {
                this.onBeginActivateDelegate = new System.ServiceModel.ClientBase<ZALNETRO.WcfClient.RecoveryDataServiceReference.ILicensing>.BeginOperationDelegate(this.OnBeginActivate);
            }
            if ((this.onEndActivateDelegate == null)) {
                this.onEndActivateDelegate = new System.ServiceModel.ClientBase<ZALNETRO.WcfClient.RecoveryDataServiceReference.ILicensing>.EndOperationDelegate(this.OnEndActivate);
            }
            if ((this.onActivateCompletedDelegate == null)) {
                this.onActivateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnActivateCompleted);
            }
            base.InvokeAsync(this.onBeginActivateDelegate, new object[] {
                        activationCode}, this.onEndActivateDelegate, this.onActivateCompletedDelegate, userState);
        }
        
        public void ClearLicenseInfo() {
            base.Channel.ClearLicenseInfo();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginClearLicenseInfo(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginClearLicenseInfo(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndClearLicenseInfo(System.IAsyncResult result) {
            base.Channel.EndClearLicenseInfo(result);
        }
        
        private System.IAsyncResult OnBeginClearLicenseInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginClearLicenseInfo(callback, asyncState);
        }
        
        private object[] OnEndClearLicenseInfo(System.IAsyncResult result) {
            this.EndClearLicenseInfo(result);
            return null;
        }
        
        private void OnClearLicenseInfoCompleted(object state) {
            if ((this.ClearLicenseInfoCompleted != null)) {
                System.ServiceModel.ClientBase<ZALNETRO.WcfClient.RecoveryDataServiceReference.ILicensing>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ZALNETRO.WcfClient.RecoveryDataServiceReference.ILicensing>.InvokeAsyncCompletedEventArgs)(state));
                this.ClearLicenseInfoCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ClearLicenseInfoAsync() {
            this.ClearLicenseInfoAsync(null);
        }
        
        public void ClearLicenseInfoAsync(object userState) {
            if ((this.onBeginClearLicenseInfoDelegate == null)) {
                this.onBeginClearLicenseInfoDelegate = new System.ServiceModel.ClientBase<ZALNETRO.WcfClient.RecoveryDataServiceReference.ILicensing>.BeginOperationDelegate(this.OnBeginClearLicenseInfo);
            }
            if ((this.onEndClearLicenseInfoDelegate == null)) {
                this.onEndClearLicenseInfoDelegate = new System.ServiceModel.ClientBase<ZALNETRO.WcfClient.RecoveryDataServiceReference.ILicensing>.EndOperationDelegate(this.OnEndClearLicenseInfo);
            }
            if ((this.onClearLicenseInfoCompletedDelegate == null)) {
                this.onClearLicenseInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnClearLicenseInfoCompleted);
            }
            base.InvokeAsync(this.onBeginClearLicenseInfoDelegate, null, this.onEndClearLicenseInfoDelegate, this.onClearLicenseInfoCompletedDelegate, userState);
        }
        
        public bool RegisterDevice(string serialnumber) {
            return base.Channel.RegisterDevice(serialnumber);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRegisterDevice(string serialnumber, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRegisterDevice(serialnumber, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndRegisterDevice(System.IAsyncResult result) {
            return base.Channel.EndRegisterDevice(result);
        }
        
        private System.IAsyncResult OnBeginRegisterDevice(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string serialnumber = ((string)(inValues[0]));
            return this.BeginRegisterDevice(serialnumber, callback, asyncState);
        }
        
        private object[] OnEndRegisterDevice(System.IAsyncResult result) {
            bool retVal = this.EndRegisterDevice(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRegisterDeviceCompleted(object state) {
            if ((this.RegisterDeviceCompleted != null)) {
                System.ServiceModel.ClientBase<ZALNETRO.WcfClient.RecoveryDataServiceReference.ILicensing>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ZALNETRO.WcfClient.RecoveryDataServiceReference.ILicensing>.InvokeAsyncCompletedEventArgs)(state));
                this.RegisterDeviceCompleted(this, new RegisterDeviceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RegisterDeviceAsync(string serialnumber) {
            this.RegisterDeviceAsync(serialnumber, null);
        }
        
        public void RegisterDeviceAsync(string serialnumber, object userState) {
            if ((this.onBeginRegisterDeviceDelegate == null)) {
                this.onBeginRegisterDeviceDelegate = new System.ServiceModel.ClientBase<ZALNETRO.WcfClient.RecoveryDataServiceReference.ILicensing>.BeginOperationDelegate(this.OnBeginRegisterDevice);
            }
            if ((this.onEndRegisterDeviceDelegate == null)) {
                this.onEndRegisterDeviceDelegate = new System.ServiceModel.ClientBase<ZALNETRO.WcfClient.RecoveryDataServiceReference.ILicensing>.EndOperationDelegate(this.OnEndRegisterDevice);
            }
            if ((this.onRegisterDeviceCompletedDelegate == null)) {
                this.onRegisterDeviceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRegisterDeviceCompleted);
            }
            base.InvokeAsync(this.onBeginRegisterDeviceDelegate, new object[] {
                        serialnumber}, this.onEndRegisterDeviceDelegate, this.onRegisterDeviceCompletedDelegate, userState);
        }
        
        public bool IsDeviceRegistered(string serialnumber) {
            return base.Channel.IsDeviceRegistered(serialnumber);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginIsDeviceRegistered(string serialnumber, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginIsDeviceRegistered(serialnumber, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndIsDeviceRegistered(System.IAsyncResult result) {
            return base.Channel.EndIsDeviceRegistered(result);
        }
        
        private System.IAsyncResult OnBeginIsDeviceRegistered(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string serialnumber = ((string)(inValues[0]));
            return this.BeginIsDeviceRegistered(serialnumber, callback, asyncState);
        }
        
        private object[] OnEndIsDeviceRegistered(System.IAsyncResult result) {
            bool retVal = this.EndIsDeviceRegistered(result);
            return new object[] {
                    retVal};
        }
        
        private void OnIsDeviceRegisteredCompleted(object state) {
            if ((this.IsDeviceRegisteredCompleted != null)) {
                System.ServiceModel.ClientBase<ZALNETRO.WcfClient.RecoveryDataServiceReference.ILicensing>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ZALNETRO.WcfClient.RecoveryDataServiceReference.ILicensing>.InvokeAsyncCompletedEventArgs)(state));
                this.IsDeviceRegisteredCompleted(this, new IsDeviceRegisteredCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void IsDeviceRegisteredAsync(string serialnumber) {
            this.IsDeviceRegisteredAsync(serialnumber, null);
        }
        
        public void IsDeviceRegisteredAsync(string serialnumber, object userState) {
            if ((this.onBeginIsDeviceRegisteredDelegate == null)) {
                this.onBeginIsDeviceRegisteredDelegate = new System.ServiceModel.ClientBase<ZALNETRO.WcfClient.RecoveryDataServiceReference.ILicensing>.BeginOperationDelegate(this.OnBeginIsDeviceRegistered);
            }
            if ((this.onEndIsDeviceRegisteredDelegate == null)) {
                this.onEndIsDeviceRegisteredDelegate = new System.ServiceModel.ClientBase<ZALNETRO.WcfClient.RecoveryDataServiceReference.ILicensing>.EndOperationDelegate(this.OnEndIsDeviceRegistered);
            }
            if ((this.onIsDeviceRegisteredCompletedDelegate == null)) {
                this.onIsDeviceRegisteredCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnIsDeviceRegisteredCompleted);
            }
            base.InvokeAsync(this.onBeginIsDeviceRegisteredDelegate, new object[] {
                        serialnumber}, this.onEndIsDeviceRegisteredDelegate, this.onIsDeviceRegisteredCompletedDelegate, userState);
        }
    }
}
