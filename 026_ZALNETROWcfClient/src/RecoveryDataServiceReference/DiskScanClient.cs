/*
 * Wraps the IDiskScan service contract and exposes four operations: GetDrives,
 * GetSupportedExtensions, StartDriveScan and StopDriveScan. Each operation is offered in three
 * forms: a blocking call on Channel, a Begin/End pair in the IAsyncResult pattern, and an
 * event-based XAsync method. XAsync hands three lazily built delegates to ClientBase.InvokeAsync.
 * OnBeginX unpacks the argument array and calls BeginX, and OnEndX packs any return value into an
 * object array. InvokeAsync then posts OnXCompleted, which raises the XCompleted event with the
 * results, error, cancellation flag and user state.
 */
namespace ZALNETRO.WcfClient.RecoveryDataServiceReference {
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class DiskScanClient : global::System.ServiceModel.ClientBase<IDiskScan>, IDiskScan {
        
        /// <summary>
        /// Each operation has three cached delegates (begin, end, completed). They are null until
        /// the first XAsync call for that operation creates them, and later calls reuse them.
        /// </summary>
        private global::System.ServiceModel.ClientBase<IDiskScan>.BeginOperationDelegate onBeginGetDrivesDelegate;
        
        private global::System.ServiceModel.ClientBase<IDiskScan>.EndOperationDelegate onEndGetDrivesDelegate;
        
        private global::System.Threading.SendOrPostCallback onGetDrivesCompletedDelegate;
        
        private global::System.ServiceModel.ClientBase<IDiskScan>.BeginOperationDelegate onBeginGetSupportedExtensionsDelegate;
        
        private global::System.ServiceModel.ClientBase<IDiskScan>.EndOperationDelegate onEndGetSupportedExtensionsDelegate;
        
        private global::System.Threading.SendOrPostCallback onGetSupportedExtensionsCompletedDelegate;
        
        private global::System.ServiceModel.ClientBase<IDiskScan>.BeginOperationDelegate onBeginStartDriveScanDelegate;
        
        private global::System.ServiceModel.ClientBase<IDiskScan>.EndOperationDelegate onEndStartDriveScanDelegate;
        
        private global::System.Threading.SendOrPostCallback onStartDriveScanCompletedDelegate;
        
        private global::System.ServiceModel.ClientBase<IDiskScan>.BeginOperationDelegate onBeginStopDriveScanDelegate;
        
        private global::System.ServiceModel.ClientBase<IDiskScan>.EndOperationDelegate onEndStopDriveScanDelegate;
        
        private global::System.Threading.SendOrPostCallback onStopDriveScanCompletedDelegate;

        /// <summary>
        /// With no arguments, ClientBase looks up the endpoint for IDiskScan in the application
        /// configuration.
        /// </summary>
        public DiskScanClient() {
        }
        
        /// <summary>
        /// Selects a named endpoint element from configuration.
        /// </summary>
        public DiskScanClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
                }
        
        /// <summary>
        /// Uses the named configuration endpoint but replaces its address with the given string.
        /// </summary>
        public DiskScanClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
                }
        
        public DiskScanClient(string endpointConfigurationName, global::System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
                }
        
        /// <summary>
        /// Needs no configuration file, because both the binding and the address are supplied in
        /// code.
        /// </summary>
        public DiskScanClient(global::System.ServiceModel.Channels.Binding binding, global::System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
                }
        
        /// <summary>
        /// Raised only through GetDrivesAsync. A failed call sets Error on the arguments instead of
        /// throwing, so handlers must check Error before reading results.
        /// </summary>
        public event System.EventHandler<GetDrivesCompletedEventArgs> GetDrivesCompleted;

        public event System.EventHandler<GetSupportedExtensionsCompletedEventArgs> GetSupportedExtensionsCompleted;
        
        /// <summary>
        /// StartDriveScan returns nothing, so its completion carries only error, cancellation and
        /// user state, with no results.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> StartDriveScanCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> StopDriveScanCompleted;

        /// <see cref="IDiskScan.GetDrives"/>.
        public DiskInfo[] GetDrives() {
            // Blocks until the service replies. Transport or fault errors surface as exceptions
            // from this call.
            return base.Channel.GetDrives();
        }
        
        #region Asynchronous operations
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public global::System.IAsyncResult BeginGetDrives(global::System.AsyncCallback callback, object asyncState) {
            // The caller must pass the returned IAsyncResult to EndGetDrives to obtain the drives
            // or the exception.
            return base.Channel.BeginGetDrives(callback, asyncState);
        }
        
        /// <see cref="IDiskScan.EndGetDrives"/>.
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public DiskInfo[] EndGetDrives(global::System.IAsyncResult result) {
            return base.Channel.EndGetDrives(result);
        }
        
        /// <summary>
        /// inValues is ignored because GetDrives takes no arguments; GetDrivesAsync passes null for
        /// it.
        /// </summary>
        private global::System.IAsyncResult OnBeginGetDrives(object[] inValues, global::System.AsyncCallback callback, object asyncState) {
            return this.BeginGetDrives(callback, asyncState);
        }
        
        private object[] OnEndGetDrives(global::System.IAsyncResult result) {
            // The single return value is wrapped in a one-element array. InvokeAsync exposes that
            // array as e.Results, which GetDrivesCompletedEventArgs reads.
            DiskInfo[] retVal = this.EndGetDrives(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetDrivesCompleted(object state) {
            // Runs as the SendOrPostCallback that InvokeAsync posts when the call ends. Without
            // subscribers the completion, including any error, is discarded.
            if ((this.GetDrivesCompleted != null)) {
                // The posted state is always the InvokeAsyncCompletedEventArgs that ClientBase
                // created for this call.
                global::System.ServiceModel.ClientBase<IDiskScan>.InvokeAsyncCompletedEventArgs e = ((global::System.ServiceModel.ClientBase<IDiskScan>.InvokeAsyncCompletedEventArgs)(state));
                this.GetDrivesCompleted(this, new GetDrivesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <see cref="GetDrives()"/>
        public void GetDrivesAsync() {
            // Starts the call with a null user state, so handlers cannot tell overlapping
            // GetDrivesAsync calls apart by UserState.
            this.GetDrivesAsync(null);
        }
        
        public void GetDrivesAsync(object userState) {
            // The delegates are created once per client instance, so repeated calls do not
            // allocate new delegate objects.
            if ((this.onBeginGetDrivesDelegate == null)) {
                this.onBeginGetDrivesDelegate = new global::System.ServiceModel.ClientBase<IDiskScan>.BeginOperationDelegate(this.OnBeginGetDrives);
            }
            if ((this.onEndGetDrivesDelegate == null)) {
                this.onEndGetDrivesDelegate = new global::System.ServiceModel.ClientBase<IDiskScan>.EndOperationDelegate(this.OnEndGetDrives);
            }
            if ((this.onGetDrivesCompletedDelegate == null)) {
                this.onGetDrivesCompletedDelegate = new global::System.Threading.SendOrPostCallback(this.OnGetDrivesCompleted);
            }
            // Passes null as the argument array, matching OnBeginGetDrives, which reads nothing
            // from it.
            base.InvokeAsync(this.onBeginGetDrivesDelegate, null, this.onEndGetDrivesDelegate, this.onGetDrivesCompletedDelegate, userState);
        }
        #endregion

        /// <see cref="IDiskScan.GetSupportedExtensions"/>.
        public System.Collections.Generic.KeyValuePair<ZALNETRO.Enums.ContentType, FileExtension[]>[] GetSupportedExtensions() {
            // Each pair maps a content type to the file extensions the service supports for it.
            return base.Channel.GetSupportedExtensions();
        }

        #region Asynchronous operations
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public global::System.IAsyncResult BeginGetSupportedExtensions(global::System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSupportedExtensions(callback, asyncState);
        }

        /// <see cref="IDiskScan.EndGetSupportedExtensions"/>.
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.Generic.KeyValuePair<ZALNETRO.Enums.ContentType, FileExtension[]>[] EndGetSupportedExtensions(global::System.IAsyncResult result) {
            // Returns the same pair array as the synchronous call, or throws the error the service
            // call produced.
            return base.Channel.EndGetSupportedExtensions(result);
        }
        
        /// <summary>
        /// GetSupportedExtensions has no parameters, so the argument array is not read.
        /// </summary>
        private global::System.IAsyncResult OnBeginGetSupportedExtensions(object[] inValues, global::System.AsyncCallback callback, object asyncState) {
            return this.BeginGetSupportedExtensions(callback, asyncState);
        }
        
        private object[] OnEndGetSupportedExtensions(global::System.IAsyncResult result) {
            // The pair array becomes the only element of e.Results for
            // GetSupportedExtensionsCompletedEventArgs.
            System.Collections.Generic.KeyValuePair<ZALNETRO.Enums.ContentType, FileExtension[]>[] retVal = this.EndGetSupportedExtensions(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetSupportedExtensionsCompleted(object state) {
            if ((this.GetSupportedExtensionsCompleted != null)) {
                global::System.ServiceModel.ClientBase<IDiskScan>.InvokeAsyncCompletedEventArgs e = ((global::System.ServiceModel.ClientBase<IDiskScan>.InvokeAsyncCompletedEventArgs)(state));
                // The event arguments carry the results array together with error, cancellation
                // and user state, as in GetDrives.
                this.GetSupportedExtensionsCompleted(this, new GetSupportedExtensionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <see cref="GetSupportedExtensions()"/>
        public void GetSupportedExtensionsAsync() {
            this.GetSupportedExtensionsAsync(null);
        }
        
        public void GetSupportedExtensionsAsync(object userState) {
            if ((this.onBeginGetSupportedExtensionsDelegate == null)) {
                this.onBeginGetSupportedExtensionsDelegate = new global::System.ServiceModel.ClientBase<IDiskScan>.BeginOperationDelegate(this.OnBeginGetSupportedExtensions);
            }
            if ((this.onEndGetSupportedExtensionsDelegate == null)) {
                this.onEndGetSupportedExtensionsDelegate = new global::System.ServiceModel.ClientBase<IDiskScan>.EndOperationDelegate(this.OnEndGetSupportedExtensions);
            }
            if ((this.onGetSupportedExtensionsCompletedDelegate == null)) {
                this.onGetSupportedExtensionsCompletedDelegate = new global::System.Threading.SendOrPostCallback(this.OnGetSupportedExtensionsCompleted);
            }
            // Uses the same pattern as GetDrivesAsync: null inputs, cached delegates, and the
            // caller's userState passed through to the completed event.
            base.InvokeAsync(this.onBeginGetSupportedExtensionsDelegate, null, this.onEndGetSupportedExtensionsDelegate, this.onGetSupportedExtensionsCompletedDelegate, userState);
        }
        #endregion

        /// <see cref="IDiskScan.StartDriveScan"/>.
        public void StartDriveScan(ScanDescription scanDescription, FileExtension[] typesToRecover) {
            // Only starts the scan on the service side. Scan progress and the final result arrive
            // later through callback notifications, not through this return.
            base.Channel.StartDriveScan(scanDescription, typesToRecover);
        }
        
        #region Asynchronous operations
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public global::System.IAsyncResult BeginStartDriveScan(ScanDescription scanDescription, FileExtension[] typesToRecover, global::System.AsyncCallback callback, object asyncState) {
            // Both scan arguments travel with the begin call; EndStartDriveScan only completes it
            // or rethrows its error.
            return base.Channel.BeginStartDriveScan(scanDescription, typesToRecover, callback, asyncState);
        }
        
        /// <see cref="IDiskScan.EndStartDriveScan"/>.
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndStartDriveScan(global::System.IAsyncResult result) {
            base.Channel.EndStartDriveScan(result);
        }
        
        private global::System.IAsyncResult OnBeginStartDriveScan(object[] inValues, global::System.AsyncCallback callback, object asyncState) {
            // Unpacks the arguments in the order StartDriveScanAsync packed them: index 0 is
            // scanDescription and index 1 is typesToRecover. Changing the order on one side alone
            // makes these casts fail.
            ScanDescription scanDescription = ((ScanDescription)(inValues[0]));
            FileExtension[] typesToRecover = ((FileExtension[])(inValues[1]));
            return this.BeginStartDriveScan(scanDescription, typesToRecover, callback, asyncState);
        }
        
        private object[] OnEndStartDriveScan(global::System.IAsyncResult result) {
            this.EndStartDriveScan(result);
            // Returns null because the operation has no result, so OnStartDriveScanCompleted never
            // reads e.Results.
            return null;
        }
        
        private void OnStartDriveScanCompleted(object state) {
            if ((this.StartDriveScanCompleted != null)) {
                global::System.ServiceModel.ClientBase<IDiskScan>.InvokeAsyncCompletedEventArgs e = ((global::System.ServiceModel.ClientBase<IDiskScan>.InvokeAsyncCompletedEventArgs)(state));
                // Builds plain AsyncCompletedEventArgs from the error, cancellation and user state
                // of the completed call.
                this.StartDriveScanCompleted(this, new global::System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <see cref="StartDriveScan(ScanDescription, FileExtension[])"/>
        public void StartDriveScanAsync(ScanDescription scanDescription, FileExtension[] typesToRecover) {
            // Starts the scan with a null user state.
            this.StartDriveScanAsync(scanDescription, typesToRecover, null);
        }
        
        public void StartDriveScanAsync(ScanDescription scanDescription, FileExtension[] typesToRecover, object userState) {
            if ((this.onBeginStartDriveScanDelegate == null)) {
                this.onBeginStartDriveScanDelegate = new global::System.ServiceModel.ClientBase<IDiskScan>.BeginOperationDelegate(this.OnBeginStartDriveScan);
            }
            if ((this.onEndStartDriveScanDelegate == null)) {
                this.onEndStartDriveScanDelegate = new global::System.ServiceModel.ClientBase<IDiskScan>.EndOperationDelegate(this.OnEndStartDriveScan);
            }
            if ((this.onStartDriveScanCompletedDelegate == null)) {
                this.onStartDriveScanCompletedDelegate = new global::System.Threading.SendOrPostCallback(this.OnStartDriveScanCompleted);
            }
            // The argument array order here must match the indexes read in OnBeginStartDriveScan.
            base.InvokeAsync(this.onBeginStartDriveScanDelegate, new object[] {
                        scanDescription,
                        typesToRecover}, this.onEndStartDriveScanDelegate, this.onStartDriveScanCompletedDelegate, userState);
        }
        #endregion
        
        /// <see cref="IDiskScan.StopDriveScan"/>.
        public void StopDriveScan() {
            // Asks the service to stop the current scan; the call carries no scan identifier.
            base.Channel.StopDriveScan();
        }
        
        #region Asynchronous operations
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public global::System.IAsyncResult BeginStopDriveScan(global::System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginStopDriveScan(callback, asyncState);
        }
        
        /// <see cref="IDiskScan.EndStopDriveScan"/>.
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndStopDriveScan(global::System.IAsyncResult result) {
            base.Channel.EndStopDriveScan(result);
        }
        
        private global::System.IAsyncResult OnBeginStopDriveScan(object[] inValues, global::System.AsyncCallback callback, object asyncState) {
            // StopDriveScan has no parameters, so inValues is ignored.
            return this.BeginStopDriveScan(callback, asyncState);
        }
        
        private object[] OnEndStopDriveScan(global::System.IAsyncResult result) {
            this.EndStopDriveScan(result);
            // Returns null because there is no result to hand to the completed handler.
            return null;
        }
        
        private void OnStopDriveScanCompleted(object state) {
            if ((this.StopDriveScanCompleted != null)) {
                global::System.ServiceModel.ClientBase<IDiskScan>.InvokeAsyncCompletedEventArgs e = ((global::System.ServiceModel.ClientBase<IDiskScan>.InvokeAsyncCompletedEventArgs)(state));
                // As with StartDriveScan, the completion carries only error, cancellation and user
                // state.
                this.StopDriveScanCompleted(this, new global::System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <see cref="StopDriveScan()"/>
        public void StopDriveScanAsync() {
            // Starts the stop request with a null user state.
            this.StopDriveScanAsync(null);
        }
        
        public void StopDriveScanAsync(object userState) {
            if ((this.onBeginStopDriveScanDelegate == null)) {
                this.onBeginStopDriveScanDelegate = new global::System.ServiceModel.ClientBase<IDiskScan>.BeginOperationDelegate(this.OnBeginStopDriveScan);
            }
            if ((this.onEndStopDriveScanDelegate == null)) {
                this.onEndStopDriveScanDelegate = new global::System.ServiceModel.ClientBase<IDiskScan>.EndOperationDelegate(this.OnEndStopDriveScan);
            }
            if ((this.onStopDriveScanCompletedDelegate == null)) {
                this.onStopDriveScanCompletedDelegate = new global::System.Threading.SendOrPostCallback(this.OnStopDriveScanCompleted);
            }
            // Passes null inputs because StopDriveScan takes no arguments.
            base.InvokeAsync(this.onBeginStopDriveScanDelegate, null, this.onEndStopDriveScanDelegate, this.onStopDriveScanCompletedDelegate, userState);
        }
        #endregion
    }
}
