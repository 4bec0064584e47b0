namespace ZALNETRO.WcfClient.RecoveryDataServiceReference {
    using System;
    using System.Diagnostics;
    using System.ServiceModel;
    using System.ComponentModel;
    using System.CodeDom.Compiler;
    using System.Threading;
    using ZALNETRO.Enums;
    using ZALNETRO.WcfClient.RecoveryDataServiceReference;
    
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class CommonActionsClient : DuplexClientBase<ICommonActions>, ICommonActions {
        private BeginOperationDelegate onBeginInitDelegate;
        
        private EndOperationDelegate onEndInitDelegate;
        
        private SendOrPostCallback onInitCompletedDelegate;
        
        private BeginOperationDelegate onBeginRegisterForCallbackDelegate;
        
        private EndOperationDelegate onEndRegisterForCallbackDelegate;
        
        private SendOrPostCallback onRegisterForCallbackCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetDevicesDelegate;
        
        private EndOperationDelegate onEndGetDevicesDelegate;
        
        private SendOrPostCallback onGetDevicesCompletedDelegate;
        
        private BeginOperationDelegate onBeginUnRegisterFromAppUpdatesDelegate;
        
        private EndOperationDelegate onEndUnRegisterFromAppUpdatesDelegate;
        
        private SendOrPostCallback onUnRegisterFromAppUpdatesCompletedDelegate;
        
        private BeginOperationDelegate onBeginRequestConsoleChangeVisibilityDelegate;
        
        private EndOperationDelegate onEndRequestConsoleChangeVisibilityDelegate;
        
        private SendOrPostCallback onRequestConsoleChangeVisibilityCompletedDelegate;
        
        private BeginOperationDelegate onBeginRequestRecoveryToolChangeVisibilityDelegate;
        
        private EndOperationDelegate onEndRequestRecoveryToolChangeVisibilityDelegate;
        
        private SendOrPostCallback onRequestRecoveryToolChangeVisibilityCompletedDelegate;
        
        private BeginOperationDelegate onBeginPingDelegate;
        
        private EndOperationDelegate onEndPingDelegate;
        
        private SendOrPostCallback onPingCompletedDelegate;
        
        /// <summary>
        /// Initializes a new instance of the CommonActionsClient class
        /// </summary>
        public CommonActionsClient(InstanceContext callbackInstance) : 
                base(callbackInstance) {
        }

        /// <summary>
        /// Initializes a new instance of the CommonActionsClient class
        /// </summary>
        public CommonActionsClient(InstanceContext callbackInstance, string endpointConfigurationName) : 
                base(callbackInstance, endpointConfigurationName) {
        }

        /// <summary>
        /// Initializes a new instance of the CommonActionsClient class
        /// </summary>
        public CommonActionsClient(InstanceContext callbackInstance, string endpointConfigurationName, string remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress) {
        }

        /// <summary>
        /// Initializes a new instance of the CommonActionsClient class
        /// </summary>
        public CommonActionsClient(InstanceContext callbackInstance, string endpointConfigurationName, EndpointAddress remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress) {
        }

        /// <summary>
        /// Initializes a new instance of the CommonActionsClient class
        /// </summary>
        public CommonActionsClient(InstanceContext callbackInstance, System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) : 
                base(callbackInstance, binding, remoteAddress) {
        }

        /// <summary>
        /// The event that is raised when the asynchronous Init operation
        /// completes.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs> InitCompleted;

        /// <summary>
        /// The event that is raised when the asynchronous
        /// RegisterForCallback operation completes.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs> RegisterForCallbackCompleted;

        /// <summary>
        /// The event that is raised when the asynchronous GetDevices operation
        /// completes.
        /// </summary>
        public event EventHandler<GetDevicesCompletedEventArgs> GetDevicesCompleted;
        
        /// <summary>
        /// The event that is raised when the asynchronous
        /// UnRegisterFromAppUpdates operation completes.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs> UnRegisterFromAppUpdatesCompleted;

        /// <summary>
        /// The event that is raised when the asynchronous
        /// RequestConsoleChangeVisibility operation completes.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs> RequestConsoleChangeVisibilityCompleted;
        
        /// <summary>
        /// The event that is raised when the asynchronous
        /// RequestRecoveryToolChangeVisibility operation completes.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs> RequestRecoveryToolChangeVisibilityCompleted;

        /// <summary>
        /// The event that is raised when the asynchronous Ping operation
        /// completes.
        /// </summary>
        public event EventHandler<PingCompletedEventArgs> PingCompleted;
        
        /// <summary>
        /// This method calls the service synchronously.
        /// </summary>
        /// <remarks>
        /// The class ICommonActions is the service contract generated for
        /// the service.
        /// </remarks>
        public void Init(System.IO.DirectoryInfo userFolder, System.IO.DirectoryInfo itunesBackupFolder) {
            this.Channel.Init(userFolder, itunesBackupFolder);
        }

        /// <summary>
        /// This method begins an asynchronous call to the service.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public IAsyncResult BeginInit(System.IO.DirectoryInfo userFolder, System.IO.DirectoryInfo itunesBackupFolder, AsyncCallback callback, object asyncState) {
            return this.Channel.BeginInit(userFolder, itunesBackupFolder, callback, asyncState);
        }

        /// <summary>
        /// This method ends an asynchronous call to the service.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public void EndInit(IAsyncResult result) {
            this.Channel.EndInit(result);
        }
        
        private IAsyncResult OnBeginInit(object[] inValues, AsyncCallback callback, object asyncState) {
            System.IO.DirectoryInfo userFolder = ((System.IO.DirectoryInfo)(inValues[0]));
            System.IO.DirectoryInfo itunesBackupFolder = ((System.IO.DirectoryInfo)(inValues[1]));
            return this.BeginInit(userFolder, itunesBackupFolder, callback, asyncState);
        }
        
        private object[] OnEndInit(IAsyncResult result) {
            this.EndInit(result);
            return null;
        }
        
        private void OnInitCompleted(object state) {
            if ((this.InitCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.InitCompleted(this, new AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// This method invokes the service asynchronously.
        /// </summary>
        public void InitAsync(System.IO.DirectoryInfo userFolder, System.IO.DirectoryInfo itunesBackupFolder) {
            this.InitAsync(userFolder, itunesBackupFolder, null);
        }

        /// <summary>
        /// This method invokes the service asynchronously.
        /// </summary>
        public void InitAsync(System.IO.DirectoryInfo userFolder, System.IO.DirectoryInfo itunesBackupFolder, object userState) {
            if ((this.onBeginInitDelegate == null)) {
                this.onBeginInitDelegate = new BeginOperationDelegate(this.OnBeginInit);
            }
            if ((this.onEndInitDelegate == null)) {
                this.onEndInitDelegate = new EndOperationDelegate(this.OnEndInit);
            }
            if ((this.onInitCompletedDelegate == null)) {
                this.onInitCompletedDelegate = new SendOrPostCallback(this.OnInitCompleted);
            }
            base.InvokeAsync(this.onBeginInitDelegate, new object[] {
                        userFolder,
                        itunesBackupFolder}, this.onEndInitDelegate, this.onInitCompletedDelegate, userState);
        }
        
        /// <summary>
        /// This method calls the service synchronously.
        /// </summary>
        /// <remarks>
        /// The class ICommonActions is the service contract generated for
        /// the service.
        /// </remarks>
        public void RegisterForCallback(CallbackType type) {
            this.Channel.RegisterForCallback(type);
        }

        /// <summary>
        /// This method begins an asynchronous call to the service.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public IAsyncResult BeginRegisterForCallback(CallbackType type, AsyncCallback callback, object asyncState) {
            return this.Channel.BeginRegisterForCallback(type, callback, asyncState);
        }

        /// <summary>
        /// This method ends an asynchronous call to the service.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public void EndRegisterForCallback(IAsyncResult result) {
            this.Channel.EndRegisterForCallback(result);
        }
        
        private IAsyncResult OnBeginRegisterForCallback(object[] inValues, AsyncCallback callback, object asyncState) {
            CallbackType type = ((CallbackType)(inValues[0]));
            return this.BeginRegisterForCallback(type, callback, asyncState);
        }
        
        private object[] OnEndRegisterForCallback(IAsyncResult result) {
            this.EndRegisterForCallback(result);
            return null;
        }
        
        private void OnRegisterForCallbackCompleted(object state) {
            if ((this.RegisterForCallbackCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.RegisterForCallbackCompleted(this, new AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// This method invokes the service asynchronously.
        /// </summary>
        public void RegisterForCallbackAsync(CallbackType type) {
            this.RegisterForCallbackAsync(type, null);
        }

        /// <summary>
        /// This method invokes the service asynchronously.
        /// </summary>
        public void RegisterForCallbackAsync(CallbackType type, object userState) {
            if ((this.onBeginRegisterForCallbackDelegate == null)) {
                this.onBeginRegisterForCallbackDelegate = new BeginOperationDelegate(this.OnBeginRegisterForCallback);
            }
            if ((this.onEndRegisterForCallbackDelegate == null)) {
                this.onEndRegisterForCallbackDelegate = new EndOperationDelegate(this.OnEndRegisterForCallback);
            }
            if ((this.onRegisterForCallbackCompletedDelegate == null)) {
                this.onRegisterForCallbackCompletedDelegate = new SendOrPostCallback(this.OnRegisterForCallbackCompleted);
            }
            base.InvokeAsync(this.onBeginRegisterForCallbackDelegate, new object[] {
                        type}, this.onEndRegisterForCallbackDelegate, this.onRegisterForCallbackCompletedDelegate, userState);
        }

        /// <summary>
        /// This method calls the service synchronously.
        /// </summary>
        /// <remarks>
        /// The class ICommonActions is the service contract generated for
        /// the service.
        /// </remarks>
        public ZALNETRO.WcfClient.RecoveryDataServiceReference.Device[] GetDevices(ZALNETRO.Enums.DeviceType deviceType) {
            return this.Channel.GetDevices(deviceType);
        }

        /// <summary>
        /// This method begins an asynchronous call to the service.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public IAsyncResult BeginGetDevices(ZALNETRO.Enums.DeviceType deviceType, AsyncCallback callback, object asyncState) {
            return this.Channel.BeginGetDevices(deviceType, callback, asyncState);
        }

        /// <summary>
        /// This method ends an asynchronous call to the service.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public ZALNETRO.WcfClient.RecoveryDataServiceReference.Device[] EndGetDevices(IAsyncResult result) {
            return this.Channel.EndGetDevices(result);
        }
        
        private IAsyncResult OnBeginGetDevices(object[] inValues, AsyncCallback callback, object asyncState) {
            ZALNETRO.Enums.DeviceType deviceType = ((ZALNETRO.Enums.DeviceType)(inValues[0]));
            return this.BeginGetDevices(deviceType, callback, asyncState);
        }
        
        private object[] OnEndGetDevices(IAsyncResult result) {
            ZALNETRO.WcfClient.RecoveryDataServiceReference.Device[] retVal = this.EndGetDevices(result);
            return new object[] {
                    retVal};
        }

        private void OnGetDevicesCompleted(object state) {
            if ((this.GetDevicesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetDevicesCompleted(this, new GetDevicesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// This method invokes the service asynchronously.
        /// </summary>
        public void GetDevicesAsync(ZALNETRO.Enums.DeviceType deviceType) {
            this.GetDevicesAsync(deviceType, null);
        }

        /// <summary>
        /// This method invokes the service asynchronously.
        /// </summary>
        public void GetDevicesAsync(ZALNETRO.Enums.DeviceType deviceType, object userState) {
            if ((this.onBeginGetDevicesDelegate == null)) {
                this.onBeginGetDevicesDelegate = new BeginOperationDelegate(this.OnBeginGetDevices);
            }
            if ((this.onEndGetDevicesDelegate == null)) {
                this.onEndGetDevicesDelegate = new EndOperationDelegate(this.OnEndGetDevices);
            }
            if ((this.onGetDevicesCompletedDelegate == null)) {
                this.onGetDevicesCompletedDelegate = new SendOrPostCallback(this.OnGetDevicesCompleted);
            }
            base.InvokeAsync(this.onBeginGetDevicesDelegate, new object[] {
                        deviceType}, this.onEndGetDevicesDelegate, this.onGetDevicesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// This method calls the service synchronously.
        /// </summary>
        /// <remarks>
        /// The class ICommonActions is the service contract generated for
        /// the service.
        /// </remarks>
        public void UnRegisterFromAppUpdates() {
            this.Channel.UnRegisterFromAppUpdates();
        }

        /// <summary>
        /// This method begins an asynchronous call to the service.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public IAsyncResult BeginUnRegisterFromAppUpdates(AsyncCallback callback, object asyncState) {
            return this.Channel.BeginUnRegisterFromAppUpdates(callback, asyncState);
        }

        /// <summary>
        /// This method ends an asynchronous call to the service.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public void EndUnRegisterFromAppUpdates(IAsyncResult result) {
            this.Channel.EndUnRegisterFromAppUpdates(result);
        }
        
        private IAsyncResult OnBeginUnRegisterFromAppUpdates(object[] inValues, AsyncCallback callback, object asyncState) {
            return this.BeginUnRegisterFromAppUpdates(callback, asyncState);
        }
        
        private object[] OnEndUnRegisterFromAppUpdates(IAsyncResult result) {
            this.EndUnRegisterFromAppUpdates(result);
            return null;
        }
        
        private void OnUnRegisterFromAppUpdatesCompleted(object state) {
            if ((this.UnRegisterFromAppUpdatesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.UnRegisterFromAppUpdatesCompleted(this, new AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// This method invokes the service asynchronously.
        /// </summary>
        public void UnRegisterFromAppUpdatesAsync() {
            this.UnRegisterFromAppUpdatesAsync(null);
        }

        /// <summary>
        /// This method invokes the service asynchronously.
        /// </summary>
        public void UnRegisterFromAppUpdatesAsync(object userState) {
            if ((this.onBeginUnRegisterFromAppUpdatesDelegate == null)) {
                this.onBeginUnRegisterFromAppUpdatesDelegate = new BeginOperationDelegate(this.OnBeginUnRegisterFromAppUpdates);
            }
            if ((this.onEndUnRegisterFromAppUpdatesDelegate == null)) {
                this.onEndUnRegisterFromAppUpdatesDelegate = new EndOperationDelegate(this.OnEndUnRegisterFromAppUpdates);
            }
            if ((this.onUnRegisterFromAppUpdatesCompletedDelegate == null)) {
                this.onUnRegisterFromAppUpdatesCompletedDelegate = new SendOrPostCallback(this.OnUnRegisterFromAppUpdatesCompleted);
            }
            base.InvokeAsync(this.onBeginUnRegisterFromAppUpdatesDelegate, null, this.onEndUnRegisterFromAppUpdatesDelegate, this.onUnRegisterFromAppUpdatesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// This method calls the service synchronously.
        /// </summary>
        /// <remarks>
        /// The class ICommonActions is the service contract generated for
        /// the service.
        /// </remarks>
        public void RequestConsoleChangeVisibility(bool isVisible) {
            this.Channel.RequestConsoleChangeVisibility(isVisible);
        }

        /// <summary>
        /// This method begins an asynchronous call to the service.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public IAsyncResult BeginRequestConsoleChangeVisibility(bool isVisible, AsyncCallback callback, object asyncState) {
            return this.Channel.BeginRequestConsoleChangeVisibility(isVisible, callback, asyncState);
        }

        /// <summary>
        /// This method ends an asynchronous call to the service.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public void EndRequestConsoleChangeVisibility(IAsyncResult result) {
            this.Channel.EndRequestConsoleChangeVisibility(result);
        }
        
        private IAsyncResult OnBeginRequestConsoleChangeVisibility(object[] inValues, AsyncCallback callback, object asyncState) {
            bool isVisible = ((bool)(inValues[0]));
            return this.BeginRequestConsoleChangeVisibility(isVisible, callback, asyncState);
        }
        
        private object[] OnEndRequestConsoleChangeVisibility(IAsyncResult result) {
            this.EndRequestConsoleChangeVisibility(result);
            return null;
        }
        
        private void OnRequestConsoleChangeVisibilityCompleted(object state) {
            if ((this.RequestConsoleChangeVisibilityCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.RequestConsoleChangeVisibilityCompleted(this, new AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// This method invokes the service asynchronously.
        /// </summary>
        public void RequestConsoleChangeVisibilityAsync(bool isVisible) {
            this.RequestConsoleChangeVisibilityAsync(isVisible, null);
        }

        /// <summary>
        /// This method invokes the service asynchronously.
        /// </summary>
        public void RequestConsoleChangeVisibilityAsync(bool isVisible, object userState) {
            if ((this.onBeginRequestConsoleChangeVisibilityDelegate == null)) {
                this.onBeginRequestConsoleChangeVisibilityDelegate = new BeginOperationDelegate(this.OnBeginRequestConsoleChangeVisibility);
            }
            if ((this.onEndRequestConsoleChangeVisibilityDelegate == null)) {
                this.onEndRequestConsoleChangeVisibilityDelegate = new EndOperationDelegate(this.OnEndRequestConsoleChangeVisibility);
            }
            if ((this.onRequestConsoleChangeVisibilityCompletedDelegate == null)) {
                this.onRequestConsoleChangeVisibilityCompletedDelegate = new SendOrPostCallback(this.OnRequestConsoleChangeVisibilityCompleted);
            }
            base.InvokeAsync(this.onBeginRequestConsoleChangeVisibilityDelegate, new object[] {
                        isVisible}, this.onEndRequestConsoleChangeVisibilityDelegate, this.onRequestConsoleChangeVisibilityCompletedDelegate, userState);
        }
        
        /// <summary>
        /// This method calls the service synchronously.
        /// </summary>
        /// <remarks>
        /// The class ICommonActions is the service contract generated for
        /// the service.
        /// </remarks>
        public void RequestRecoveryToolChangeVisibility(bool isVisible) {
            this.Channel.RequestRecoveryToolChangeVisibility(isVisible);
        }

        /// <summary>
        /// This method begins an asynchronous call to the service.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public IAsyncResult BeginRequestRecoveryToolChangeVisibility(bool isVisible, AsyncCallback callback, object asyncState) {
            return this.Channel.BeginRequestRecoveryToolChangeVisibility(isVisible, callback, asyncState);
        }

        /// <summary>
        /// This method ends an asynchronous call to the service.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public void EndRequestRecoveryToolChangeVisibility(IAsyncResult result) {
            this.Channel.EndRequestRecoveryToolChangeVisibility(result);
        }
        
        private IAsyncResult OnBeginRequestRecoveryToolChangeVisibility(object[] inValues, AsyncCallback callback, object asyncState) {
            bool isVisible = ((bool)(inValues[0]));
            return this.BeginRequestRecoveryToolChangeVisibility(isVisible, callback, asyncState);
        }
        
        private object[] OnEndRequestRecoveryToolChangeVisibility(IAsyncResult result) {
            this.EndRequestRecoveryToolChangeVisibility(result);
            return null;
        }
        
        private void OnRequestRecoveryToolChangeVisibilityCompleted(object state) {
            if ((this.RequestRecoveryToolChangeVisibilityCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.RequestRecoveryToolChangeVisibilityCompleted(this, new AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// This method invokes the service asynchronously.
        /// </summary>
        public void RequestRecoveryToolChangeVisibilityAsync(bool isVisible) {
            this.RequestRecoveryToolChangeVisibilityAsync(isVisible, null);
        }

        /// <summary>
        /// This method invokes the service asynchronously.
        /// </summary>
        public void RequestRecoveryToolChangeVisibilityAsync(bool isVisible, object userState) {
            if ((this.onBeginRequestRecoveryToolChangeVisibilityDelegate == null)) {
                this.onBeginRequestRecoveryToolChangeVisibilityDelegate = new BeginOperationDelegate(this.OnBeginRequestRecoveryToolChangeVisibility);
            }
            if ((this.onEndRequestRecoveryToolChangeVisibilityDelegate == null)) {
                this.onEndRequestRecoveryToolChangeVisibilityDelegate = new EndOperationDelegate(this.OnEndRequestRecoveryToolChangeVisibility);
            }
            if ((this.onRequestRecoveryToolChangeVisibilityCompletedDelegate == null)) {
                this.onRequestRecoveryToolChangeVisibilityCompletedDelegate = new SendOrPostCallback(this.OnRequestRecoveryToolChangeVisibilityCompleted);
            }
            base.InvokeAsync(this.onBeginRequestRecoveryToolChangeVisibilityDelegate, new object[] {
                        isVisible}, this.onEndRequestRecoveryToolChangeVisibilityDelegate, this.onRequestRecoveryToolChangeVisibilityCompletedDelegate, userState);
        }

        /// <summary>
        /// This method calls the service synchronously.
        /// </summary>
        /// <remarks>
        /// The class ICommonActions is the service contract generated for
        /// the service.
        /// </remarks>
        public bool Ping() {
            return this.Channel.Ping();
        }

        /// <summary>
        /// This method begins an asynchronous call to the service.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public IAsyncResult BeginPing(AsyncCallback callback, object asyncState) {
            return this.Channel.BeginPing(callback, asyncState);
        }

        /// <summary>
        /// This method ends an asynchronous call to the service.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public bool EndPing(IAsyncResult result) {
            return this.Channel.EndPing(result);
        }
        
        private IAsyncResult OnBeginPing(object[] inValues, AsyncCallback callback, object asyncState) {
            return this.BeginPing(callback, asyncState);
        }
        
        private object[] OnEndPing(IAsyncResult result) {
            bool retVal = this.EndPing(result);
            return new object[] {
                    retVal};
        }

        private void OnPingCompleted(object state) {
            if ((this.PingCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.PingCompleted(this, new PingCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// This method invokes the service asynchronously.
        /// </summary>
        public void PingAsync() {
            this.PingAsync(null);
        }

        /// <summary>
        /// This method invokes the service asynchronously.
        /// </summary>
        public void PingAsync(object userState) {
            if ((this.onBeginPingDelegate == null)) {
                this.onBeginPingDelegate = new BeginOperationDelegate(this.OnBeginPing);
            }
            if ((this.onEndPingDelegate == null)) {
                this.onEndPingDelegate = new EndOperationDelegate(this.OnEndPing);
            }
            if ((this.onPingCompletedDelegate == null)) {
                this.onPingCompletedDelegate = new SendOrPostCallback(this.OnPingCompleted);
            }
            base.InvokeAsync(this.onBeginPingDelegate, null, this.onEndPingDelegate, this.onPingCompletedDelegate, userState);
        }
    }
}
