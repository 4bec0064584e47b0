using System.Diagnostics;
using System.ServiceModel;
namespace ZALNETRO.WcfClient.RecoveryDataServiceReference
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class TrackingClient : System.ServiceModel.ClientBase<ITracking>, ITracking
    {
        private System.ServiceModel.ClientBase<ITracking>.BeginOperationDelegate onBeginPublishDeviceConnectedEventDelegate;
        private System.ServiceModel.ClientBase<ITracking>.EndOperationDelegate onEndPublishDeviceConnectedEventDelegate;
        private System.Threading.SendOrPostCallback onPublishDeviceConnectedEventCompletedDelegate;
        private System.ServiceModel.ClientBase<ITracking>.BeginOperationDelegate onBeginPublishDeviceDisconnectedEventDelegate;
        private System.ServiceModel.ClientBase<ITracking>.EndOperationDelegate onEndPublishDeviceDisconnectedEventDelegate;
        private System.Threading.SendOrPostCallback onPublishDeviceDisconnectedEventCompletedDelegate;
        private System.ServiceModel.ClientBase<ITracking>.BeginOperationDelegate onBeginPublishSoftwareBuildInfoDelegate;
        private System.ServiceModel.ClientBase<ITracking>.EndOperationDelegate onEndPublishSoftwareBuildInfoDelegate;
        private System.Threading.SendOrPostCallback onPublishSoftwareBuildInfoCompletedDelegate;
        private System.ServiceModel.ClientBase<ITracking>.BeginOperationDelegate onBeginPublishActivatedEventDelegate;
        private System.ServiceModel.ClientBase<ITracking>.EndOperationDelegate onEndPublishActivatedEventDelegate;
        private System.Threading.SendOrPostCallback onPublishActivatedEventCompletedDelegate;
        private System.ServiceModel.ClientBase<ITracking>.BeginOperationDelegate onBeginPublishUnhandledErrorEventDelegate;
        private System.ServiceModel.ClientBase<ITracking>.EndOperationDelegate onEndPublishUnhandledErrorEventDelegate;
        private System.Threading.SendOrPostCallback onPublishUnhandledErrorEventCompletedDelegate;
        private System.ServiceModel.ClientBase<ITracking>.BeginOperationDelegate onBeginPublishGUIEventDelegate;
        private System.ServiceModel.ClientBase<ITracking>.EndOperationDelegate onEndPublishGUIEventDelegate;
        private System.Threading.SendOrPostCallback onPublishGUIEventCompletedDelegate;
        private System.ServiceModel.ClientBase<ITracking>.BeginOperationDelegate onBeginPublishRecoveruInfoEventDelegate;
        private System.ServiceModel.ClientBase<ITracking>.EndOperationDelegate onEndPublishRecoveruInfoEventDelegate;
        private System.Threading.SendOrPostCallback onPublishRecoveruInfoEventCompletedDelegate;
        private System.ServiceModel.ClientBase<ITracking>.BeginOperationDelegate onBeginPublishUniqueInstallDelegate;
        private System.ServiceModel.ClientBase<ITracking>.EndOperationDelegate onEndPublishUniqueInstallDelegate;
        private System.Threading.SendOrPostCallback onPublishUniqueInstallCompletedDelegate;
        private System.ServiceModel.ClientBase<ITracking>.BeginOperationDelegate onBeginPublishScanPerformanceDelegate;
        private System.ServiceModel.ClientBase<ITracking>.EndOperationDelegate onEndPublishScanPerformanceDelegate;
        private System.Threading.SendOrPostCallback onPublishScanPerformanceCompletedDelegate;
        private System.ServiceModel.ClientBase<ITracking>.BeginOperationDelegate onBeginPublishFirstRunDelegate;
        private System.ServiceModel.ClientBase<ITracking>.EndOperationDelegate onEndPublishFirstRunDelegate;
        private System.Threading.SendOrPostCallback onPublishFirstRunCompletedDelegate;
        private System.ServiceModel.ClientBase<ITracking>.BeginOperationDelegate onBeginPublishDeviceBackupStatusDelegate;
        private System.ServiceModel.ClientBase<ITracking>.EndOperationDelegate onEndPublishDeviceBackupStatusDelegate;
        private System.Threading.SendOrPostCallback onPublishDeviceBackupStatusCompletedDelegate;
        private System.ServiceModel.ClientBase<ITracking>.BeginOperationDelegate onBeginPublishIcloudBackupStatusDelegate;
        private System.ServiceModel.ClientBase<ITracking>.EndOperationDelegate onEndPublishIcloudBackupStatusDelegate;
        private System.Threading.SendOrPostCallback onPublishIcloudBackupStatusCompletedDelegate;
        private System.ServiceModel.ClientBase<ITracking>.BeginOperationDelegate onBeginPublishBackupsInfoEventDelegate;
        private System.ServiceModel.ClientBase<ITracking>.EndOperationDelegate onEndPublishBackupsInfoEventDelegate;
        private System.Threading.SendOrPostCallback onPublishBackupsInfoEventCompletedDelegate;
        private System.ServiceModel.ClientBase<ITracking>.BeginOperationDelegate onBeginPublishScanSelectedBackupInfoEventDelegate;
        private System.ServiceModel.ClientBase<ITracking>.EndOperationDelegate onEndPublishScanSelectedBackupInfoEventDelegate;
        private System.Threading.SendOrPostCallback onPublishScanSelectedBackupInfoEventCompletedDelegate;
        private System.ServiceModel.ClientBase<ITracking>.BeginOperationDelegate onBeginPublishCloseEventDelegate;
        private System.ServiceModel.ClientBase<ITracking>.EndOperationDelegate onEndPublishCloseEventDelegate;
        private System.Threading.SendOrPostCallback onPublishCloseEventCompletedDelegate;
        private System.ServiceModel.ClientBase<ITracking>.BeginOperationDelegate onBeginPublishFirstRunPreferenceDelegate;
        private System.ServiceModel.ClientBase<ITracking>.EndOperationDelegate onEndPublishFirstRunPreferenceDelegate;
        private System.Threading.SendOrPostCallback onPublishFirstRunPreferenceCompletedDelegate;
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> PublishDeviceConnectedEventCompleted;
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> PublishDeviceDisconnectedEventCompleted;
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> PublishSoftwareBuildInfoCompleted;
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> PublishActivatedEventCompleted;
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> PublishUnhandledErrorEventCompleted;
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> PublishGUIEventCompleted;
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> PublishRecoveruInfoEventCompleted;
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> PublishUniqueInstallCompleted;
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> PublishScanPerformanceCompleted;
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> PublishFirstRunCompleted;
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> PublishDeviceBackupStatusCompleted;
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> PublishIcloudBackupStatusCompleted;
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> PublishBackupsInfoEventCompleted;
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> PublishScanSelectedBackupInfoEventCompleted;
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> PublishCloseEventCompleted;
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> PublishFirstRunPreferenceCompleted;
        public TrackingClient()
        {
        }
        public TrackingClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }
        public TrackingClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        public TrackingClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        public TrackingClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }
        public void PublishDeviceConnectedEvent(Device device)
        {
            base.Channel.PublishDeviceConnectedEvent(device);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginPublishDeviceConnectedEvent(Device device, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginPublishDeviceConnectedEvent(device, callback, asyncState);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndPublishDeviceConnectedEvent(System.IAsyncResult result)
        {
            base.Channel.EndPublishDeviceConnectedEvent(result);
        }
        
        private System.IAsyncResult OnBeginPublishDeviceConnectedEvent(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            Device device = ((Device)(inValues[0]));
            return this.BeginPublishDeviceConnectedEvent(device, callback, asyncState);
        }
        
        private object[] OnEndPublishDeviceConnectedEvent(System.IAsyncResult result)
        {
            this.EndPublishDeviceConnectedEvent(result);
            return null;
        }
        
        private void OnPublishDeviceConnectedEventCompleted(object state)
        {
            if ((this.PublishDeviceConnectedEventCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.PublishDeviceConnectedEventCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void PublishDeviceConnectedEventAsync(Device device)
        {
            this.PublishDeviceConnectedEventAsync(device, null);
        }
        
        public void PublishDeviceConnectedEventAsync(Device device, object userState)
        {
            if ((this.onBeginPublishDeviceConnectedEventDelegate == null))
            {
                this.onBeginPublishDeviceConnectedEventDelegate = new System.ServiceModel.ClientBase<ITracking>.BeginOperationDelegate(this.OnBeginPublishDeviceConnectedEvent);
            }
            if ((this.onEndPublishDeviceConnectedEventDelegate == null))
            {
                this.onEndPublishDeviceConnectedEventDelegate = new System.ServiceModel.ClientBase<ITracking>.EndOperationDelegate(this.OnEndPublishDeviceConnectedEvent);
            }
            if ((this.onPublishDeviceConnectedEventCompletedDelegate == null))
            {
                this.onPublishDeviceConnectedEventCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnPublishDeviceConnectedEventCompleted);
            }
            base.InvokeAsync(this.onBeginPublishDeviceConnectedEventDelegate, new object[] {
                        device}, this.onEndPublishDeviceConnectedEventDelegate, this.onPublishDeviceConnectedEventCompletedDelegate, userState);
        }
        
        public void PublishDeviceDisconnectedEvent(Device device)
        {
            base.Channel.PublishDeviceDisconnectedEvent(device);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginPublishDeviceDisconnectedEvent(Device device, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginPublishDeviceDisconnectedEvent(device, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndPublishDeviceDisconnectedEvent(System.IAsyncResult result)
        {
            base.Channel.EndPublishDeviceDisconnectedEvent(result);
        }
        
        private System.IAsyncResult OnBeginPublishDeviceDisconnectedEvent(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            Device device = ((Device)(inValues[0]));
            return this.BeginPublishDeviceDisconnectedEvent(device, callback, asyncState);
        }
        
        private object[] OnEndPublishDeviceDisconnectedEvent(System.IAsyncResult result)
        {
            this.EndPublishDeviceDisconnectedEvent(result);
            return null;
        }
        
        private void OnPublishDeviceDisconnectedEventCompleted(object state)
        {
            if ((this.PublishDeviceDisconnectedEventCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.PublishDeviceDisconnectedEventCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void PublishDeviceDisconnectedEventAsync(Device device)
        {
            this.PublishDeviceDisconnectedEventAsync(device, null);
        }
        
        public void PublishDeviceDisconnectedEventAsync(Device device, object userState)
        {
            if ((this.onBeginPublishDeviceDisconnectedEventDelegate == null))
            {
                this.onBeginPublishDeviceDisconnectedEventDelegate = new System.ServiceModel.ClientBase<ITracking>.BeginOperationDelegate(this.OnBeginPublishDeviceDisconnectedEvent);
            }
            if ((this.onEndPublishDeviceDisconnectedEventDelegate == null))
            {
                this.onEndPublishDeviceDisconnectedEventDelegate = new System.ServiceModel.ClientBase<ITracking>.EndOperationDelegate(this.OnEndPublishDeviceDisconnectedEvent);
            }
            if ((this.onPublishDeviceDisconnectedEventCompletedDelegate == null))
            {
                this.onPublishDeviceDisconnectedEventCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnPublishDeviceDisconnectedEventCompleted);
            }
            base.InvokeAsync(this.onBeginPublishDeviceDisconnectedEventDelegate, new object[] {
                        device}, this.onEndPublishDeviceDisconnectedEventDelegate, this.onPublishDeviceDisconnectedEventCompletedDelegate, userState);
        }
        
        public void PublishSoftwareBuildInfo(SoftwareBuildInfoEventRequest request)
        {
            base.Channel.PublishSoftwareBuildInfo(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginPublishSoftwareBuildInfo(SoftwareBuildInfoEventRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginPublishSoftwareBuildInfo(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndPublishSoftwareBuildInfo(System.IAsyncResult result)
        {
            base.Channel.EndPublishSoftwareBuildInfo(result);
        }
        
        private System.IAsyncResult OnBeginPublishSoftwareBuildInfo(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            SoftwareBuildInfoEventRequest request = ((SoftwareBuildInfoEventRequest)(inValues[0]));
            return this.BeginPublishSoftwareBuildInfo(request, callback, asyncState);
        }
        
        private object[] OnEndPublishSoftwareBuildInfo(System.IAsyncResult result)
        {
            this.EndPublishSoftwareBuildInfo(result);
            return null;
        }
        
        private void OnPublishSoftwareBuildInfoCompleted(object state)
        {
            if ((this.PublishSoftwareBuildInfoCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.PublishSoftwareBuildInfoCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void PublishSoftwareBuildInfoAsync(SoftwareBuildInfoEventRequest request)
        {
            this.PublishSoftwareBuildInfoAsync(request, null);
        }
        
        public void PublishSoftwareBuildInfoAsync(SoftwareBuildInfoEventRequest request, object userState)
        {
            if ((this.onBeginPublishSoftwareBuildInfoDelegate == null))
            {
                this.onBeginPublishSoftwareBuildInfoDelegate = new System.ServiceModel.ClientBase<ITracking>.BeginOperationDelegate(this.OnBeginPublishSoftwareBuildInfo);
            }
            if ((this.onEndPublishSoftwareBuildInfoDelegate == null))
            {
                this.onEndPublishSoftwareBuildInfoDelegate = new System.ServiceModel.ClientBase<ITracking>.EndOperationDelegate(this.OnEndPublishSoftwareBuildInfo);
            }
            if ((this.onPublishSoftwareBuildInfoCompletedDelegate == null))
            {
                this.onPublishSoftwareBuildInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnPublishSoftwareBuildInfoCompleted);
            }
            base.InvokeAsync(this.onBeginPublishSoftwareBuildInfoDelegate, new object[] {
                        request}, this.onEndPublishSoftwareBuildInfoDelegate, this.onPublishSoftwareBuildInfoCompletedDelegate, userState);
        }
        
        public void PublishActivatedEvent(ActivationEventRequest request)
        {
            base.Channel.PublishActivatedEvent(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginPublishActivatedEvent(ActivationEventRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginPublishActivatedEvent(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndPublishActivatedEvent(System.IAsyncResult result)
        {
            base.Channel.EndPublishActivatedEvent(result);
        }
        
        private System.IAsyncResult OnBeginPublishActivatedEvent(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            ActivationEventRequest request = ((ActivationEventRequest)(inValues[0]));
            return this.BeginPublishActivatedEvent(request, callback, asyncState);
        }
        
        private object[] OnEndPublishActivatedEvent(System.IAsyncResult result)
        {
            this.EndPublishActivatedEvent(result);
            return null;
        }
        
        private void OnPublishActivatedEventCompleted(object state)
        {
            if ((this.PublishActivatedEventCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.PublishActivatedEventCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void PublishActivatedEventAsync(ActivationEventRequest request)
        {
            this.PublishActivatedEventAsync(request, null);
        }
        
        public void PublishActivatedEventAsync(ActivationEventRequest request, object userState)
        {
            if ((this.onBeginPublishActivatedEventDelegate == null))
            {
                this.onBeginPublishActivatedEventDelegate = new System.ServiceModel.ClientBase<ITracking>.BeginOperationDelegate(this.OnBeginPublishActivatedEvent);
            }
            if ((this.onEndPublishActivatedEventDelegate == null))
            {
                this.onEndPublishActivatedEventDelegate = new System.ServiceModel.ClientBase<ITracking>.EndOperationDelegate(this.OnEndPublishActivatedEvent);
            }
            if ((this.onPublishActivatedEventCompletedDelegate == null))
            {
                this.onPublishActivatedEventCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnPublishActivatedEventCompleted);
            }
            base.InvokeAsync(this.onBeginPublishActivatedEventDelegate, new object[] {
                        request}, this.onEndPublishActivatedEventDelegate, this.onPublishActivatedEventCompletedDelegate, userState);
        }
        
        public void PublishUnhandledErrorEvent(UnhandledErrorEventRequest request)
        {
            base.Channel.PublishUnhandledErrorEvent(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginPublishUnhandledErrorEvent(UnhandledErrorEventRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginPublishUnhandledErrorEvent(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndPublishUnhandledErrorEvent(System.IAsyncResult result)
        {
            base.Channel.EndPublishUnhandledErrorEvent(result);
        }
        
        private System.IAsyncResult OnBeginPublishUnhandledErrorEvent(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            UnhandledErrorEventRequest request = ((UnhandledErrorEventRequest)(inValues[0]));
            return this.BeginPublishUnhandledErrorEvent(request, callback, asyncState);
        }
        
        private object[] OnEndPublishUnhandledErrorEvent(System.IAsyncResult result)
        {
            this.EndPublishUnhandledErrorEvent(result);
            return null;
        }
        
        private void OnPublishUnhandledErrorEventCompleted(object state)
        {
            if ((this.PublishUnhandledErrorEventCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.PublishUnhandledErrorEventCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void PublishUnhandledErrorEventAsync(UnhandledErrorEventRequest request)
        {
            this.PublishUnhandledErrorEventAsync(request, null);
        }
        
        public void PublishUnhandledErrorEventAsync(UnhandledErrorEventRequest request, object userState)
        {
            if ((this.onBeginPublishUnhandledErrorEventDelegate == null))
            {
                this.onBeginPublishUnhandledErrorEventDelegate = new System.ServiceModel.ClientBase<ITracking>.BeginOperationDelegate(this.OnBeginPublishUnhandledErrorEvent);
            }
            if ((this.onEndPublishUnhandledErrorEventDelegate == null))
            {
                this.onEndPublishUnhandledErrorEventDelegate = new System.ServiceModel.ClientBase<ITracking>.EndOperationDelegate(this.OnEndPublishUnhandledErrorEvent);
            }
            if ((this.onPublishUnhandledErrorEventCompletedDelegate == null))
            {
                this.onPublishUnhandledErrorEventCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnPublishUnhandledErrorEventCompleted);
            }
            base.InvokeAsync(this.onBeginPublishUnhandledErrorEventDelegate, new object[] {
                        request}, this.onEndPublishUnhandledErrorEventDelegate, this.onPublishUnhandledErrorEventCompletedDelegate, userState);
        }
        
        public void PublishGUIEvent(GuiEventRequest request)
        {
            base.Channel.PublishGUIEvent(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginPublishGUIEvent(GuiEventRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginPublishGUIEvent(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndPublishGUIEvent(System.IAsyncResult result)
        {
            base.Channel.EndPublishGUIEvent(result);
        }
        
        private System.IAsyncResult OnBeginPublishGUIEvent(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            GuiEventRequest request = ((GuiEventRequest)(inValues[0]));
            return this.BeginPublishGUIEvent(request, callback, asyncState);
        }
        
        private object[] OnEndPublishGUIEvent(System.IAsyncResult result)
        {
            this.EndPublishGUIEvent(result);
            return null;
        }
        
        private void OnPublishGUIEventCompleted(object state)
        {
            if ((this.PublishGUIEventCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.PublishGUIEventCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void PublishGUIEventAsync(GuiEventRequest request)
        {
            this.PublishGUIEventAsync(request, null);
        }
        
        public void PublishGUIEventAsync(GuiEventRequest request, object userState)
        {
            if ((this.onBeginPublishGUIEventDelegate == null))
            {
                this.onBeginPublishGUIEventDelegate = new System.ServiceModel.ClientBase<ITracking>.BeginOperationDelegate(this.OnBeginPublishGUIEvent);
            }
            if ((this.onEndPublishGUIEventDelegate == null))
            {
                this.onEndPublishGUIEventDelegate = new System.ServiceModel.ClientBase<ITracking>.EndOperationDelegate(this.OnEndPublishGUIEvent);
            }
            if ((this.onPublishGUIEventCompletedDelegate == null))
            {
                this.onPublishGUIEventCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnPublishGUIEventCompleted);
            }
            base.InvokeAsync(this.onBeginPublishGUIEventDelegate, new object[] {
                        request}, this.onEndPublishGUIEventDelegate, this.onPublishGUIEventCompletedDelegate, userState);
        }
        
        public void PublishRecoveruInfoEvent(System.Collections.Generic.Dictionary<string, string> recoveryItemsInfo)
        {
            base.Channel.PublishRecoveruInfoEvent(recoveryItemsInfo);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginPublishRecoveruInfoEvent(System.Collections.Generic.Dictionary<string, string> recoveryItemsInfo, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginPublishRecoveruInfoEvent(recoveryItemsInfo, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndPublishRecoveruInfoEvent(System.IAsyncResult result)
        {
            base.Channel.EndPublishRecoveruInfoEvent(result);
        }
        
        private System.IAsyncResult OnBeginPublishRecoveruInfoEvent(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            System.Collections.Generic.Dictionary<string, string> recoveryItemsInfo = ((System.Collections.Generic.Dictionary<string, string>)(inValues[0]));
            return this.BeginPublishRecoveruInfoEvent(recoveryItemsInfo, callback, asyncState);
        }
        
        private object[] OnEndPublishRecoveruInfoEvent(System.IAsyncResult result)
        {
            this.EndPublishRecoveruInfoEvent(result);
            return null;
        }
        
        private void OnPublishRecoveruInfoEventCompleted(object state)
        {
            if ((this.PublishRecoveruInfoEventCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.PublishRecoveruInfoEventCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void PublishRecoveruInfoEventAsync(System.Collections.Generic.Dictionary<string, string> recoveryItemsInfo)
        {
            this.PublishRecoveruInfoEventAsync(recoveryItemsInfo, null);
        }
        
        public void PublishRecoveruInfoEventAsync(System.Collections.Generic.Dictionary<string, string> recoveryItemsInfo, object userState)
        {
            if ((this.onBeginPublishRecoveruInfoEventDelegate == null))
            {
                this.onBeginPublishRecoveruInfoEventDelegate = new System.ServiceModel.ClientBase<ITracking>.BeginOperationDelegate(this.OnBeginPublishRecoveruInfoEvent);
            }
            if ((this.onEndPublishRecoveruInfoEventDelegate == null))
            {
                this.onEndPublishRecoveruInfoEventDelegate = new System.ServiceModel.ClientBase<ITracking>.EndOperationDelegate(this.OnEndPublishRecoveruInfoEvent);
            }
            if ((this.onPublishRecoveruInfoEventCompletedDelegate == null))
            {
                this.onPublishRecoveruInfoEventCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnPublishRecoveruInfoEventCompleted);
            }
            base.InvokeAsync(this.onBeginPublishRecoveruInfoEventDelegate, new object[] {
                        recoveryItemsInfo}, this.onEndPublishRecoveruInfoEventDelegate, this.onPublishRecoveruInfoEventCompletedDelegate, userState);
        }
        
        public void PublishUniqueInstall(string dateStr)
        {
            base.Channel.PublishUniqueInstall(dateStr);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginPublishUniqueInstall(string dateStr, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginPublishUniqueInstall(dateStr, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndPublishUniqueInstall(System.IAsyncResult result)
        {
            base.Channel.EndPublishUniqueInstall(result);
        }
        
        private System.IAsyncResult OnBeginPublishUniqueInstall(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            string dateStr = ((string)(inValues[0]));
            return this.BeginPublishUniqueInstall(dateStr, callback, asyncState);
        }
        
        private object[] OnEndPublishUniqueInstall(System.IAsyncResult result)
        {
            this.EndPublishUniqueInstall(result);
            return null;
        }
        
        private void OnPublishUniqueInstallCompleted(object state)
        {
            if ((this.PublishUniqueInstallCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.PublishUniqueInstallCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void PublishUniqueInstallAsync(string dateStr)
        {
            this.PublishUniqueInstallAsync(dateStr, null);
        }
        
        public void PublishUniqueInstallAsync(string dateStr, object userState)
        {
            if ((this.onBeginPublishUniqueInstallDelegate == null))
            {
                this.onBeginPublishUniqueInstallDelegate = new System.ServiceModel.ClientBase<ITracking>.BeginOperationDelegate(this.OnBeginPublishUniqueInstall);
            }
            if ((this.onEndPublishUniqueInstallDelegate == null))
            {
                this.onEndPublishUniqueInstallDelegate = new System.ServiceModel.ClientBase<ITracking>.EndOperationDelegate(this.OnEndPublishUniqueInstall);
            }
            if ((this.onPublishUniqueInstallCompletedDelegate == null))
            {
                this.onPublishUniqueInstallCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnPublishUniqueInstallCompleted);
            }
            base.InvokeAsync(this.onBeginPublishUniqueInstallDelegate, new object[] {
                        dateStr}, this.onEndPublishUniqueInstallDelegate, this.onPublishUniqueInstallCompletedDelegate, userState);
        }
        
        public void PublishScanPerformance(ScanPerformanceRequest request)
        {
            base.Channel.PublishScanPerformance(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginPublishScanPerformance(ScanPerformanceRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginPublishScanPerformance(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndPublishScanPerformance(System.IAsyncResult result)
        {
            base.Channel.EndPublishScanPerformance(result);
        }
        
        private System.IAsyncResult OnBeginPublishScanPerformance(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            ScanPerformanceRequest request = ((ScanPerformanceRequest)(inValues[0]));
            return this.BeginPublishScanPerformance(request, callback, asyncState);
        }
        
        private object[] OnEndPublishScanPerformance(System.IAsyncResult result)
        {
            this.EndPublishScanPerformance(result);
            return null;
        }
        
        private void OnPublishScanPerformanceCompleted(object state)
        {
            if ((this.PublishScanPerformanceCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.PublishScanPerformanceCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void PublishScanPerformanceAsync(ScanPerformanceRequest request)
        {
            this.PublishScanPerformanceAsync(request, null);
        }
        
        public void PublishScanPerformanceAsync(ScanPerformanceRequest request, object userState)
        {
            if ((this.onBeginPublishScanPerformanceDelegate == null))
            {
                this.onBeginPublishScanPerformanceDelegate = new System.ServiceModel.ClientBase<ITracking>.BeginOperationDelegate(this.OnBeginPublishScanPerformance);
            }
            if ((this.onEndPublishScanPerformanceDelegate == null))
            {
                this.onEndPublishScanPerformanceDelegate = new System.ServiceModel.ClientBase<ITracking>.EndOperationDelegate(this.OnEndPublishScanPerformance);
            }
            if ((this.onPublishScanPerformanceCompletedDelegate == null))
            {
                this.onPublishScanPerformanceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnPublishScanPerformanceCompleted);
            }
            base.InvokeAsync(this.onBeginPublishScanPerformanceDelegate, new object[] {
                        request}, this.onEndPublishScanPerformanceDelegate, this.onPublishScanPerformanceCompletedDelegate, userState);
        }
        
        public void PublishFirstRun(string datenow)
        {
            base.Channel.PublishFirstRun(datenow);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginPublishFirstRun(string datenow, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginPublishFirstRun(datenow, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndPublishFirstRun(System.IAsyncResult result)
        {
            base.Channel.EndPublishFirstRun(result);
        }
        
        private System.IAsyncResult OnBeginPublishFirstRun(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            string datenow = ((string)(inValues[0]));
            return this.BeginPublishFirstRun(datenow, callback, asyncState);
        }
        
        private object[] OnEndPublishFirstRun(System.IAsyncResult result)
        {
            this.EndPublishFirstRun(result);
            return null;
        }
        
        private void OnPublishFirstRunCompleted(object state)
        {
            if ((this.PublishFirstRunCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.PublishFirstRunCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void PublishFirstRunAsync(string datenow)
        {
            this.PublishFirstRunAsync(datenow, null);
        }
        
        public void PublishFirstRunAsync(string datenow, object userState)
        {
            if ((this.onBeginPublishFirstRunDelegate == null))
            {
                this.onBeginPublishFirstRunDelegate = new System.ServiceModel.ClientBase<ITracking>.BeginOperationDelegate(this.OnBeginPublishFirstRun);
            }
            if ((this.onEndPublishFirstRunDelegate == null))
            {
                this.onEndPublishFirstRunDelegate = new System.ServiceModel.ClientBase<ITracking>.EndOperationDelegate(this.OnEndPublishFirstRun);
            }
            if ((this.onPublishFirstRunCompletedDelegate == null))
            {
                this.onPublishFirstRunCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnPublishFirstRunCompleted);
            }
            base.InvokeAsync(this.onBeginPublishFirstRunDelegate, new object[] {
                        datenow}, this.onEndPublishFirstRunDelegate, this.onPublishFirstRunCompletedDelegate, userState);
        }
        
        public void PublishDeviceBackupStatus(DeviceOrIcloudBackupStatusRequest request)
        {
            base.Channel.PublishDeviceBackupStatus(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginPublishDeviceBackupStatus(DeviceOrIcloudBackupStatusRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginPublishDeviceBackupStatus(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndPublishDeviceBackupStatus(System.IAsyncResult result)
        {
            base.Channel.EndPublishDeviceBackupStatus(result);
        }
        
        private System.IAsyncResult OnBeginPublishDeviceBackupStatus(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            DeviceOrIcloudBackupStatusRequest request = ((DeviceOrIcloudBackupStatusRequest)(inValues[0]));
            return this.BeginPublishDeviceBackupStatus(request, callback, asyncState);
        }
        
        private object[] OnEndPublishDeviceBackupStatus(System.IAsyncResult result)
        {
            this.EndPublishDeviceBackupStatus(result);
            return null;
        }
        
        private void OnPublishDeviceBackupStatusCompleted(object state)
        {
            if ((this.PublishDeviceBackupStatusCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.PublishDeviceBackupStatusCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void PublishDeviceBackupStatusAsync(DeviceOrIcloudBackupStatusRequest request)
        {
            this.PublishDeviceBackupStatusAsync(request, null);
        }
        
        public void PublishDeviceBackupStatusAsync(DeviceOrIcloudBackupStatusRequest request, object userState)
        {
            if ((this.onBeginPublishDeviceBackupStatusDelegate == null))
            {
                this.onBeginPublishDeviceBackupStatusDelegate = new System.ServiceModel.ClientBase<ITracking>.BeginOperationDelegate(this.OnBeginPublishDeviceBackupStatus);
            }
            if ((this.onEndPublishDeviceBackupStatusDelegate == null))
            {
                this.onEndPublishDeviceBackupStatusDelegate = new System.ServiceModel.ClientBase<ITracking>.EndOperationDelegate(this.OnEndPublishDeviceBackupStatus);
            }
            if ((this.onPublishDeviceBackupStatusCompletedDelegate == null))
            {
                this.onPublishDeviceBackupStatusCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnPublishDeviceBackupStatusCompleted);
            }
            base.InvokeAsync(this.onBeginPublishDeviceBackupStatusDelegate, new object[] {
                        request}, this.onEndPublishDeviceBackupStatusDelegate, this.onPublishDeviceBackupStatusCompletedDelegate, userState);
        }
        
        public void PublishIcloudBackupStatus(DeviceOrIcloudBackupStatusRequest request)
        {
            base.Channel.PublishIcloudBackupStatus(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginPublishIcloudBackupStatus(DeviceOrIcloudBackupStatusRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginPublishIcloudBackupStatus(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndPublishIcloudBackupStatus(System.IAsyncResult result)
        {
            base.Channel.EndPublishIcloudBackupStatus(result);
        }
        
        private System.IAsyncResult OnBeginPublishIcloudBackupStatus(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            DeviceOrIcloudBackupStatusRequest request = ((DeviceOrIcloudBackupStatusRequest)(inValues[0]));
            return this.BeginPublishIcloudBackupStatus(request, callback, asyncState);
        }
        
        private object[] OnEndPublishIcloudBackupStatus(System.IAsyncResult result)
        {
            this.EndPublishIcloudBackupStatus(result);
            return null;
        }
        
        private void OnPublishIcloudBackupStatusCompleted(object state)
        {
            if ((this.PublishIcloudBackupStatusCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.PublishIcloudBackupStatusCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void PublishIcloudBackupStatusAsync(DeviceOrIcloudBackupStatusRequest request)
        {
            this.PublishIcloudBackupStatusAsync(request, null);
        }
        
        public void PublishIcloudBackupStatusAsync(DeviceOrIcloudBackupStatusRequest request, object userState)
        {
            if ((this.onBeginPublishIcloudBackupStatusDelegate == null))
            {
                this.onBeginPublishIcloudBackupStatusDelegate = new System.ServiceModel.ClientBase<ITracking>.BeginOperationDelegate(this.OnBeginPublishIcloudBackupStatus);
            }
            if ((this.onEndPublishIcloudBackupStatusDelegate == null))
            {
                this.onEndPublishIcloudBackupStatusDelegate = new System.ServiceModel.ClientBase<ITracking>.EndOperationDelegate(this.OnEndPublishIcloudBackupStatus);
            }
            if ((this.onPublishIcloudBackupStatusCompletedDelegate == null))
            {
                this.onPublishIcloudBackupStatusCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnPublishIcloudBackupStatusCompleted);
            }
            base.InvokeAsync(this.onBeginPublishIcloudBackupStatusDelegate, new object[] {
                        request}, this.onEndPublishIcloudBackupStatusDelegate, this.onPublishIcloudBackupStatusCompletedDelegate, userState);
        }
        
        public void PublishBackupsInfoEvent(BackupInfoRequest request)
        {
            base.Channel.PublishBackupsInfoEvent(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginPublishBackupsInfoEvent(BackupInfoRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginPublishBackupsInfoEvent(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndPublishBackupsInfoEvent(System.IAsyncResult result)
        {
            base.Channel.EndPublishBackupsInfoEvent(result);
        }
        
        private System.IAsyncResult OnBeginPublishBackupsInfoEvent(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            BackupInfoRequest request = ((BackupInfoRequest)(inValues[0]));
            return this.BeginPublishBackupsInfoEvent(request, callback, asyncState);
        }
        
        private object[] OnEndPublishBackupsInfoEvent(System.IAsyncResult result)
        {
            this.EndPublishBackupsInfoEvent(result);
            return null;
        }
        
        private void OnPublishBackupsInfoEventCompleted(object state)
        {
            if ((this.PublishBackupsInfoEventCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.PublishBackupsInfoEventCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void PublishBackupsInfoEventAsync(BackupInfoRequest request)
        {
            this.PublishBackupsInfoEventAsync(request, null);
        }
        
        public void PublishBackupsInfoEventAsync(BackupInfoRequest request, object userState)
        {
            if ((this.onBeginPublishBackupsInfoEventDelegate == null))
            {
                this.onBeginPublishBackupsInfoEventDelegate = new System.ServiceModel.ClientBase<ITracking>.BeginOperationDelegate(this.OnBeginPublishBackupsInfoEvent);
            }
            if ((this.onEndPublishBackupsInfoEventDelegate == null))
            {
                this.onEndPublishBackupsInfoEventDelegate = new System.ServiceModel.ClientBase<ITracking>.EndOperationDelegate(this.OnEndPublishBackupsInfoEvent);
            }
            if ((this.onPublishBackupsInfoEventCompletedDelegate == null))
            {
                this.onPublishBackupsInfoEventCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnPublishBackupsInfoEventCompleted);
            }
            base.InvokeAsync(this.onBeginPublishBackupsInfoEventDelegate, new object[] {
                        request}, this.onEndPublishBackupsInfoEventDelegate, this.onPublishBackupsInfoEventCompletedDelegate, userState);
        }
        
        public void PublishScanSelectedBackupInfoEvent(ScanSelectedBackupInfoRequest request)
        {
            base.Channel.PublishScanSelectedBackupInfoEvent(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginPublishScanSelectedBackupInfoEvent(ScanSelectedBackupInfoRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginPublishScanSelectedBackupInfoEvent(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndPublishScanSelectedBackupInfoEvent(System.IAsyncResult result)
        {
            base.Channel.EndPublishScanSelectedBackupInfoEvent(result);
        }
        
        private System.IAsyncResult OnBeginPublishScanSelectedBackupInfoEvent(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            ScanSelectedBackupInfoRequest request = ((ScanSelectedBackupInfoRequest)(inValues[0]));
            return this.BeginPublishScanSelectedBackupInfoEvent(request, callback, asyncState);
        }
        
        private object[] OnEndPublishScanSelectedBackupInfoEvent(System.IAsyncResult result)
        {
            this.EndPublishScanSelectedBackupInfoEvent(result);
            return null;
        }
        
        private void OnPublishScanSelectedBackupInfoEventCompleted(object state)
        {
            if ((this.PublishScanSelectedBackupInfoEventCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.PublishScanSelectedBackupInfoEventCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void PublishScanSelectedBackupInfoEventAsync(ScanSelectedBackupInfoRequest request)
        {
            this.PublishScanSelectedBackupInfoEventAsync(request, null);
        }
        
        public void PublishScanSelectedBackupInfoEventAsync(ScanSelectedBackupInfoRequest request, object userState)
        {
            if ((this.onBeginPublishScanSelectedBackupInfoEventDelegate == null))
            {
                this.onBeginPublishScanSelectedBackupInfoEventDelegate = new System.ServiceModel.ClientBase<ITracking>.BeginOperationDelegate(this.OnBeginPublishScanSelectedBackupInfoEvent);
            }
            if ((this.onEndPublishScanSelectedBackupInfoEventDelegate == null))
            {
                this.onEndPublishScanSelectedBackupInfoEventDelegate = new System.ServiceModel.ClientBase<ITracking>.EndOperationDelegate(this.OnEndPublishScanSelectedBackupInfoEvent);
            }
            if ((this.onPublishScanSelectedBackupInfoEventCompletedDelegate == null))
            {
                this.onPublishScanSelectedBackupInfoEventCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnPublishScanSelectedBackupInfoEventCompleted);
            }
            base.InvokeAsync(this.onBeginPublishScanSelectedBackupInfoEventDelegate, new object[] {
                        request}, this.onEndPublishScanSelectedBackupInfoEventDelegate, this.onPublishScanSelectedBackupInfoEventCompletedDelegate, userState);
        }
        
        public void PublishCloseEvent(ZALNETRO.Enums.ApplicationNames appName)
        {
            base.Channel.PublishCloseEvent(appName);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginPublishCloseEvent(ZALNETRO.Enums.ApplicationNames appName, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginPublishCloseEvent(appName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndPublishCloseEvent(System.IAsyncResult result)
        {
            base.Channel.EndPublishCloseEvent(result);
        }
        
        private System.IAsyncResult OnBeginPublishCloseEvent(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            ZALNETRO.Enums.ApplicationNames appName = ((ZALNETRO.Enums.ApplicationNames)(inValues[0]));
            return this.BeginPublishCloseEvent(appName, callback, asyncState);
        }
        
        private object[] OnEndPublishCloseEvent(System.IAsyncResult result)
        {
            this.EndPublishCloseEvent(result);
            return null;
        }
        
        private void OnPublishCloseEventCompleted(object state)
        {
            if ((this.PublishCloseEventCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.PublishCloseEventCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void PublishCloseEventAsync(ZALNETRO.Enums.ApplicationNames appName)
        {
            this.PublishCloseEventAsync(appName, null);
        }
        
        public void PublishCloseEventAsync(ZALNETRO.Enums.ApplicationNames appName, object userState)
        {
            if ((this.onBeginPublishCloseEventDelegate == null))
            {
                this.onBeginPublishCloseEventDelegate = new System.ServiceModel.ClientBase<ITracking>.BeginOperationDelegate(this.OnBeginPublishCloseEvent);
            }
            if ((this.onEndPublishCloseEventDelegate == null))
            {
                this.onEndPublishCloseEventDelegate = new System.ServiceModel.ClientBase<ITracking>.EndOperationDelegate(this.OnEndPublishCloseEvent);
            }
            if ((this.onPublishCloseEventCompletedDelegate == null))
            {
                this.onPublishCloseEventCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnPublishCloseEventCompleted);
            }
            base.InvokeAsync(this.onBeginPublishCloseEventDelegate, new object[] {
                        appName}, this.onEndPublishCloseEventDelegate, this.onPublishCloseEventCompletedDelegate, userState);
        }
        
        public void PublishFirstRunPreference(ZALNETRO.Enums.ApplicationNames appName)
        {
            base.Channel.PublishFirstRunPreference(appName);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginPublishFirstRunPreference(ZALNETRO.Enums.ApplicationNames appName, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginPublishFirstRunPreference(appName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndPublishFirstRunPreference(System.IAsyncResult result)
        {
            base.Channel.EndPublishFirstRunPreference(result);
        }
        
        private System.IAsyncResult OnBeginPublishFirstRunPreference(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            ZALNETRO.Enums.ApplicationNames appName = ((ZALNETRO.Enums.ApplicationNames)(inValues[0]));
            return this.BeginPublishFirstRunPreference(appName, callback, asyncState);
        }
        
        private object[] OnEndPublishFirstRunPreference(System.IAsyncResult result)
        {
            this.EndPublishFirstRunPreference(result);
            return null;
        }
        
        private void OnPublishFirstRunPreferenceCompleted(object state)
        {
            if ((this.PublishFirstRunPreferenceCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.PublishFirstRunPreferenceCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void PublishFirstRunPreferenceAsync(ZALNETRO.Enums.ApplicationNames appName)
        {
            this.PublishFirstRunPreferenceAsync(appName, null);
        }
        
        public void PublishFirstRunPreferenceAsync(ZALNETRO.Enums.ApplicationNames appName, object userState)
        {
            if ((this.onBeginPublishFirstRunPreferenceDelegate == null))
            {
                this.onBeginPublishFirstRunPreferenceDelegate = new System.ServiceModel.ClientBase<ITracking>.BeginOperationDelegate(this.OnBeginPublishFirstRunPreference);
            }
            if ((this.onEndPublishFirstRunPreferenceDelegate == null))
            {
                this.onEndPublishFirstRunPreferenceDelegate = new System.ServiceModel.ClientBase<ITracking>.EndOperationDelegate(this.OnEndPublishFirstRunPreference);
            }
            if ((this.onPublishFirstRunPreferenceCompletedDelegate == null))
            {
                this.onPublishFirstRunPreferenceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnPublishFirstRunPreferenceCompleted);
            }
            base.InvokeAsync(this.onBeginPublishFirstRunPreferenceDelegate, new object[] {
                        appName}, this.onEndPublishFirstRunPreferenceDelegate, this.onPublishFirstRunPreferenceCompletedDelegate, userState);
        }
    }
}
