namespace ZALNETRO.WcfClient.RecoveryDataServiceReference {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Threading;
    using System.IO;
    using System.ServiceModel;


            [System.Diagnostics.DebuggerStepThroughAttribute()]
            [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
            public class ScanningClient : System.ServiceModel.ClientBase<IScanning>, IScanning {

                private System.ServiceModel.ClientBase<IScanning>.BeginOperationDelegate onBeginStartScanDelegate;
                
                private System.ServiceModel.ClientBase<IScanning>.EndOperationDelegate onEndStartScanDelegate;
                
                private System.Threading.SendOrPostCallback onStartScanCompletedDelegate;
                
                private System.ServiceModel.ClientBase<IScanning>.BeginOperationDelegate onBeginPauseScanDelegate;
                
                private System.ServiceModel.ClientBase<IScanning>.EndOperationDelegate onEndPauseScanDelegate;
                
                private System.Threading.SendOrPostCallback onPauseScanCompletedDelegate;
                
                private System.ServiceModel.ClientBase<IScanning>.BeginOperationDelegate onBeginResumeScanDelegate;
                
                private System.ServiceModel.ClientBase<IScanning>.EndOperationDelegate onEndResumeScanDelegate;
                
                private System.Threading.SendOrPostCallback onResumeScanCompletedDelegate;
                
                private System.ServiceModel.ClientBase<IScanning>.BeginOperationDelegate onBeginCancelScanDelegate;
                
                private System.ServiceModel.ClientBase<IScanning>.EndOperationDelegate onEndCancelScanDelegate;
                
                private System.Threading.SendOrPostCallback onCancelScanCompletedDelegate;
                
                private System.ServiceModel.ClientBase<IScanning>.BeginOperationDelegate onBeginGetScanStatusDelegate;
                
                private System.ServiceModel.ClientBase<IScanning>.EndOperationDelegate onEndGetScanStatusDelegate;
                
                private System.Threading.SendOrPostCallback onGetScanStatusCompletedDelegate;
                
                private System.ServiceModel.ClientBase<IScanning>.BeginOperationDelegate onBeginRefreshScanDescriptionDelegate;
                
                private System.ServiceModel.ClientBase<IScanning>.EndOperationDelegate onEndRefreshScanDescriptionDelegate;
                
                private System.Threading.SendOrPostCallback onRefreshScanDescriptionCompletedDelegate;
                
                private System.ServiceModel.ClientBase<IScanning>.BeginOperationDelegate onBeginScanNextPartDelegate;
                
                private System.ServiceModel.ClientBase<IScanning>.EndOperationDelegate onEndScanNextPartDelegate;
                
                private System.Threading.SendOrPostCallback onScanNextPartCompletedDelegate;
                
                public ScanningClient() {
                }
                
                public ScanningClient(string endpointConfigurationName) : 
                        base(endpointConfigurationName) {
                }
                
                public ScanningClient(string endpointConfigurationName, string remoteAddress) : 
                        base(endpointConfigurationName, remoteAddress) {
                }
                
                public ScanningClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                        base(endpointConfigurationName, remoteAddress) {
                }
                
                public ScanningClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                        base(binding, remoteAddress) {
                }
                
                public event System.EventHandler<StartScanCompletedEventArgs> StartScanCompleted;
                
                public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> PauseScanCompleted;
                
                public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ResumeScanCompleted;
                
                public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CancelScanCompleted;
                
                public event System.EventHandler<GetScanStatusCompletedEventArgs> GetScanStatusCompleted;
                
                public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> RefreshScanDescriptionCompleted;
                
                public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ScanNextPartCompleted;

                
                public System.Guid StartScan(ScanDescription scanDescription, System.IO.DirectoryInfo backupLocation) {
                    return base.Channel.StartScan(scanDescription, backupLocation);
                }
                
                [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
                public System.IAsyncResult BeginStartScan(ScanDescription scanDescription, System.IO.DirectoryInfo backupLocation, System.AsyncCallback callback, object asyncState) {
                    return base.Channel.BeginStartScan(scanDescription, backupLocation, callback, asyncState);
                }
                
                [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
                public System.Guid EndStartScan(System.IAsyncResult result) {
                    return base.Channel.EndStartScan(result);
                }
                
                private System.IAsyncResult OnBeginStartScan(object[] inValues, System.AsyncCallback callback, object asyncState) {
                    ScanDescription scanDescription = ((ScanDescription)(inValues[0]));
                    System.IO.DirectoryInfo backupLocation = ((System.IO.DirectoryInfo)(inValues[1]));
                    return this.BeginStartScan(scanDescription, backupLocation, callback, asyncState);
                }
                
                private object[] OnEndStartScan(System.IAsyncResult result) {
                    System.Guid retVal = this.EndStartScan(result);
                    return new object[] {
                            retVal};
                }
                
                private void OnStartScanCompleted(object state) {
                    if ((this.StartScanCompleted != null)) {
                        InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                        this.StartScanCompleted(this, new StartScanCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
                    }
                }
                
                public void StartScanAsync(ScanDescription scanDescription, System.IO.DirectoryInfo backupLocation) {
                    this.StartScanAsync(scanDescription, backupLocation, null);
                }
                
                public void StartScanAsync(ScanDescription scanDescription, System.IO.DirectoryInfo backupLocation, object userState) {
                    if ((this.onBeginStartScanDelegate == null)) {
                        this.onBeginStartScanDelegate = new BeginOperationDelegate(this.OnBeginStartScan);
                    }
                    if ((this.onEndStartScanDelegate == null)) {
                        this.onEndStartScanDelegate = new EndOperationDelegate(this.OnEndStartScan);
                    }
                    if ((this.onStartScanCompletedDelegate == null)) {
                        this.onStartScanCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnStartScanCompleted);
                    }
                    base.InvokeAsync(this.onBeginStartScanDelegate, new object[] {
                                scanDescription,
                                backupLocation}, this.onEndStartScanDelegate, this.onStartScanCompletedDelegate, userState);
                }
                
                public void PauseScan() {
                    base.Channel.PauseScan();
                }
                
                [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
                public System.IAsyncResult BeginPauseScan(System.AsyncCallback callback, object asyncState) {
                    return base.Channel.BeginPauseScan(callback, asyncState);
                }
                
                [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
                public void EndPauseScan(System.IAsyncResult result) {
                    base.Channel.EndPauseScan(result);
                }
                
                private System.IAsyncResult OnBeginPauseScan(object[] inValues, System.AsyncCallback callback, object asyncState) {
                    return this.BeginPauseScan(callback, asyncState);
                }
                
                private object[] OnEndPauseScan(System.IAsyncResult result) {
                    this.EndPauseScan(result);
                    return null;
                }
                
                private void OnPauseScanCompleted(object state) {
                    if ((this.PauseScanCompleted != null)) {
                        InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                        this.PauseScanCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
                    }
                }
                
                public void PauseScanAsync() {
                    this.PauseScanAsync(null);
                }
                
                public void PauseScanAsync(object userState) {
                    if ((this.onBeginPauseScanDelegate == null)) {
                        this.onBeginPauseScanDelegate = new BeginOperationDelegate(this.OnBeginPauseScan);
                    }
                    if ((this.onEndPauseScanDelegate == null)) {
                        this.onEndPauseScanDelegate = new EndOperationDelegate(this.OnEndPauseScan);
                    }
                    if ((this.onPauseScanCompletedDelegate == null)) {
                        this.onPauseScanCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnPauseScanCompleted);
                    }
                    base.InvokeAsync(this.onBeginPauseScanDelegate, null, this.onEndPauseScanDelegate, this.onPauseScanCompletedDelegate, userState);
                }
                
                public void ResumeScan() {
                    base.Channel.ResumeScan();
                }
                
                [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
                public System.IAsyncResult BeginResumeScan(System.AsyncCallback callback, object asyncState) {
                    return base.Channel.BeginResumeScan(callback, asyncState);
                }
                
                [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
                public void EndResumeScan(System.IAsyncResult result) {
                    base.Channel.EndResumeScan(result);
                }
                
                private System.IAsyncResult OnBeginResumeScan(object[] inValues, System.AsyncCallback callback, object asyncState) {
                    return this.BeginResumeScan(callback, asyncState);
                }
                
                private object[] OnEndResumeScan(System.IAsyncResult result) {
                    this.EndResumeScan(result);
                    return null;
                }
                
                private void OnResumeScanCompleted(object state) {
                    if ((this.ResumeScanCompleted != null)) {
                        InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                        this.ResumeScanCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
                    }
                }
                
                public void ResumeScanAsync() {
                    this.ResumeScanAsync(null);
                }
                
                public void ResumeScanAsync(object userState) {
                    if ((this.onBeginResumeScanDelegate == null)) {
                        this.onBeginResumeScanDelegate = new BeginOperationDelegate(this.OnBeginResumeScan);
                    }
                    if ((this.onEndResumeScanDelegate == null)) {
                        this.onEndResumeScanDelegate = new EndOperationDelegate(this.OnEndResumeScan);
                    }
                    if ((this.onResumeScanCompletedDelegate == null)) {
                        this.onResumeScanCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnResumeScanCompleted);
                    }
                    base.InvokeAsync(this.onBeginResumeScanDelegate, null, this.onEndResumeScanDelegate, this.onResumeScanCompletedDelegate, userState);
                }
                
                public void CancelScan() {
                    base.Channel.CancelScan();
                }
                
                [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
                public System.IAsyncResult BeginCancelScan(System.AsyncCallback callback, object asyncState) {
                    return base.Channel.BeginCancelScan(callback, asyncState);
                }
                
                [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
                public void EndCancelScan(System.IAsyncResult result) {
                    base.Channel.EndCancelScan(result);
                }
                
                private System.IAsyncResult OnBeginCancelScan(object[] inValues, System.AsyncCallback callback, object asyncState) {
                    return this.BeginCancelScan(callback, asyncState);
                }
                
                private object[] OnEndCancelScan(System.IAsyncResult result) {
                    this.EndCancelScan(result);
                    return null;
                }
                
                private void OnCancelScanCompleted(object state) {
                    if ((this.CancelScanCompleted != null)) {
                        InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                        this.CancelScanCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
                    }
                }
                
                public void CancelScanAsync() {
                    this.CancelScanAsync(null);
                }
                
                public void CancelScanAsync(object userState) {
                    if ((this.onBeginCancelScanDelegate == null)) {
                        this.onBeginCancelScanDelegate = new BeginOperationDelegate(this.OnBeginCancelScan);
                    }
                    if ((this.onEndCancelScanDelegate == null)) {
                        this.onEndCancelScanDelegate = new EndOperationDelegate(this.OnEndCancelScan);
                    }
                    if ((this.onCancelScanCompletedDelegate == null)) {
                        this.onCancelScanCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCancelScanCompleted);
                    }
                    base.InvokeAsync(this.onBeginCancelScanDelegate, null, this.onEndCancelScanDelegate, this.onCancelScanCompletedDelegate, userState);
                }
                
                public byte GetScanStatus() {
                    return base.Channel.GetScanStatus();
                }
                
                [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
                public System.IAsyncResult BeginGetScanStatus(System.AsyncCallback callback, object asyncState) {
                    return base.Channel.BeginGetScanStatus(callback, asyncState);
                }
                
                [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
                public byte EndGetScanStatus(System.IAsyncResult result) {
                    return base.Channel.EndGetScanStatus(result);
                }
                
                private System.IAsyncResult OnBeginGetScanStatus(object[] inValues, System.AsyncCallback callback, object asyncState) {
                    return this.BeginGetScanStatus(callback, asyncState);
                }
                
                private object[] OnEndGetScanStatus(System.IAsyncResult result) {
                    byte retVal = this.EndGetScanStatus(result);
                    return new object[] {
                            retVal};
                }
                
                private void OnGetScanStatusCompleted(object state) {
                    if ((this.GetScanStatusCompleted != null)) {
                        InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                        this.GetScanStatusCompleted(this, new GetScanStatusCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
                    }
                }
                
                public void GetScanStatusAsync() {
                    this.GetScanStatusAsync(null);
                }
                
                public void GetScanStatusAsync(object userState) {
                    if ((this.onBeginGetScanStatusDelegate == null)) {
                        this.onBeginGetScanStatusDelegate = new BeginOperationDelegate(this.OnBeginGetScanStatus);
                    }
                    if ((this.onEndGetScanStatusDelegate == null)) {
                        this.onEndGetScanStatusDelegate = new EndOperationDelegate(this.OnEndGetScanStatus);
                    }
                    if ((this.onGetScanStatusCompletedDelegate == null)) {
                        this.onGetScanStatusCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetScanStatusCompleted);
                    }
                    base.InvokeAsync(this.onBeginGetScanStatusDelegate, null, this.onEndGetScanStatusDelegate, this.onGetScanStatusCompletedDelegate, userState);
                }
                
                public void RefreshScanDescription(ScanDescription scanDescription) {
                    base.Channel.RefreshScanDescription(scanDescription);
                }
                
                [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
                public System.IAsyncResult BeginRefreshScanDescription(ScanDescription scanDescription, System.AsyncCallback callback, object asyncState) {
                    return base.Channel.BeginRefreshScanDescription(scanDescription, callback, asyncState);
                }
                
                [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
                public void EndRefreshScanDescription(System.IAsyncResult result) {
                    base.Channel.EndRefreshScanDescription(result);
                }
                
                private System.IAsyncResult OnBeginRefreshScanDescription(object[] inValues, System.AsyncCallback callback, object asyncState) {
                    ScanDescription scanDescription = ((ScanDescription)(inValues[0]));
                    return this.BeginRefreshScanDescription(scanDescription, callback, asyncState);
                }
                
                private object[] OnEndRefreshScanDescription(System.IAsyncResult result) {
                    this.EndRefreshScanDescription(result);
                    return null;
                }
                
                private void OnRefreshScanDescriptionCompleted(object state) {
                    if ((this.RefreshScanDescriptionCompleted != null)) {
                        InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                        this.RefreshScanDescriptionCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
                    }
                }
                
                public void RefreshScanDescriptionAsync(ScanDescription scanDescription) {
                    this.RefreshScanDescriptionAsync(scanDescription, null);
                }
                
                public void RefreshScanDescriptionAsync(ScanDescription scanDescription, object userState) {
                    if ((this.onBeginRefreshScanDescriptionDelegate == null)) {
                        this.onBeginRefreshScanDescriptionDelegate = new BeginOperationDelegate(this.OnBeginRefreshScanDescription);
                    }
                    if ((this.onEndRefreshScanDescriptionDelegate == null)) {
                        this.onEndRefreshScanDescriptionDelegate = new EndOperationDelegate(this.OnEndRefreshScanDescription);
                    }
                    if ((this.onRefreshScanDescriptionCompletedDelegate == null)) {
                        this.onRefreshScanDescriptionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRefreshScanDescriptionCompleted);
                    }
                    base.InvokeAsync(this.onBeginRefreshScanDescriptionDelegate, new object[] {
                                scanDescription}, this.onEndRefreshScanDescriptionDelegate, this.onRefreshScanDescriptionCompletedDelegate, userState);
                }
                
                public void ScanNextPart() {
                    base.Channel.ScanNextPart();
                }
                
                [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
                public System.IAsyncResult BeginScanNextPart(System.AsyncCallback callback, object asyncState) {
                    return base.Channel.BeginScanNextPart(callback, asyncState);
                }
                
                [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
                public void EndScanNextPart(System.IAsyncResult result) {
                    base.Channel.EndScanNextPart(result);
                }
                
                private System.IAsyncResult OnBeginScanNextPart(object[] inValues, System.AsyncCallback callback, object asyncState) {
                    return this.BeginScanNextPart(callback, asyncState);
                }
                
                private object[] OnEndScanNextPart(System.IAsyncResult result) {
                    this.EndScanNextPart(result);
                    return null;
                }
                
                private void OnScanNextPartCompleted(object state) {
                    if ((this.ScanNextPartCompleted != null)) {
                        InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                        this.ScanNextPartCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
                    }
                }
                
                public void ScanNextPartAsync() {
                    this.ScanNextPartAsync(null);
                }
                
                public void ScanNextPartAsync(object userState) {
                    if ((this.onBeginScanNextPartDelegate == null)) {
                        this.onBeginScanNextPartDelegate = new BeginOperationDelegate(this.OnBeginScanNextPart);
                    }
                    if ((this.onEndScanNextPartDelegate == null)) {
                        this.onEndScanNextPartDelegate = new EndOperationDelegate(this.OnEndScanNextPart);
                    }
                    if ((this.onScanNextPartCompletedDelegate == null)) {
                        this.onScanNextPartCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnScanNextPartCompleted);
                    }
                    base.InvokeAsync(this.onBeginScanNextPartDelegate, null, this.onEndScanNextPartDelegate, this.onScanNextPartCompletedDelegate, userState);
                }
            }
}
