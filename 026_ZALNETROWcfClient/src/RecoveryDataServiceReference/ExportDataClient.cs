#pragma warning disable 1591

namespace ZALNETRO.WcfClient.RecoveryDataServiceReference {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ExportDataClient : System.ServiceModel.DuplexClientBase<IExportData>, IExportData {
        private System.ServiceModel.ClientBase<IExportData>.BeginOperationDelegate onBeginExportConversationsDelegate;
        private System.ServiceModel.ClientBase<IExportData>.EndOperationDelegate onEndExportConversationsDelegate;
        private System.Threading.SendOrPostCallback onExportConversationsCompletedDelegate;
        private System.ServiceModel.ClientBase<IExportData>.BeginOperationDelegate onBeginExportWhatsappConversationsDelegate;
        private System.ServiceModel.ClientBase<IExportData>.EndOperationDelegate onEndExportWhatsappConversationsDelegate;
        private System.Threading.SendOrPostCallback onExportWhatsappConversationsCompletedDelegate;
        private System.ServiceModel.ClientBase<IExportData>.BeginOperationDelegate onBeginExportBrowserHistoryEntriesDelegate;
        private System.ServiceModel.ClientBase<IExportData>.EndOperationDelegate onEndExportBrowserHistoryEntriesDelegate;
        private System.Threading.SendOrPostCallback onExportBrowserHistoryEntriesCompletedDelegate;
        private System.ServiceModel.ClientBase<IExportData>.BeginOperationDelegate onBeginExportContactsDelegate;
        private System.ServiceModel.ClientBase<IExportData>.EndOperationDelegate onEndExportContactsDelegate;
        private System.Threading.SendOrPostCallback onExportContactsCompletedDelegate;
        private System.ServiceModel.ClientBase<IExportData>.BeginOperationDelegate onBeginExportEventsDelegate;
        private System.ServiceModel.ClientBase<IExportData>.EndOperationDelegate onEndExportEventsDelegate;
        private System.Threading.SendOrPostCallback onExportEventsCompletedDelegate;
        private System.ServiceModel.ClientBase<IExportData>.BeginOperationDelegate onBeginExportCallsDelegate;
        private System.ServiceModel.ClientBase<IExportData>.EndOperationDelegate onEndExportCallsDelegate;
        private System.Threading.SendOrPostCallback onExportCallsCompletedDelegate;
        private System.ServiceModel.ClientBase<IExportData>.BeginOperationDelegate onBeginExportNotesDelegate;
        private System.ServiceModel.ClientBase<IExportData>.EndOperationDelegate onEndExportNotesDelegate;
        private System.Threading.SendOrPostCallback onExportNotesCompletedDelegate;
        private System.ServiceModel.ClientBase<IExportData>.BeginOperationDelegate onBeginExportPhotosDelegate;
        private System.ServiceModel.ClientBase<IExportData>.EndOperationDelegate onEndExportPhotosDelegate;
        private System.Threading.SendOrPostCallback onExportPhotosCompletedDelegate;
        private System.ServiceModel.ClientBase<IExportData>.BeginOperationDelegate onBeginExportVideosDelegate;
        private System.ServiceModel.ClientBase<IExportData>.EndOperationDelegate onEndExportVideosDelegate;
        private System.Threading.SendOrPostCallback onExportVideosCompletedDelegate;
        private System.ServiceModel.ClientBase<IExportData>.BeginOperationDelegate onBeginExportDataToPdfDelegate;
        private System.ServiceModel.ClientBase<IExportData>.EndOperationDelegate onEndExportDataToPdfDelegate;
        private System.Threading.SendOrPostCallback onExportDataToPdfCompletedDelegate;
        private System.ServiceModel.ClientBase<IExportData>.BeginOperationDelegate onBeginExportDataFromSDCardDelegate;
        private System.ServiceModel.ClientBase<IExportData>.EndOperationDelegate onEndExportDataFromSDCardDelegate;
        private System.Threading.SendOrPostCallback onExportDataFromSDCardCompletedDelegate;
        private System.ServiceModel.ClientBase<IExportData>.BeginOperationDelegate onBeginCancelExportDataOperationDelegate;
        private System.ServiceModel.ClientBase<IExportData>.EndOperationDelegate onEndCancelExportDataOperationDelegate;
        private System.Threading.SendOrPostCallback onCancelExportDataOperationCompletedDelegate;
        public ExportDataClient(System.ServiceModel.InstanceContext callbackInstance) : 
                base(callbackInstance) {
        }
        
        public ExportDataClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName) : 
                base(callbackInstance, endpointConfigurationName) {
        }
        
        public ExportDataClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName, string remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress) {
        }
        
        public ExportDataClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress) {
        }
        
        public ExportDataClient(System.ServiceModel.InstanceContext callbackInstance, System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, binding, remoteAddress) {
        }

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ExportConversationsCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ExportWhatsappConversationsCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ExportBrowserHistoryEntriesCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ExportContactsCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ExportEventsCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ExportCallsCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ExportNotesCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ExportPhotosCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ExportVideosCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ExportDataToPdfCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ExportDataFromSDCardCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CancelExportDataOperationCompleted;
        
        public void ExportConversations(ExportWithAdditionalDataRequest request, string operationGuid) {
            base.Channel.ExportConversations(request, operationGuid);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginExportConversations(ExportWithAdditionalDataRequest request, string operationGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginExportConversations(request, operationGuid, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndExportConversations(System.IAsyncResult result) {
            base.Channel.EndExportConversations(result);
        }
        
        private System.IAsyncResult OnBeginExportConversations(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ExportWithAdditionalDataRequest request = ((ExportWithAdditionalDataRequest)(inValues[0]));
            string operationGuid = ((string)(inValues[1]));
            return this.BeginExportConversations(request, operationGuid, callback, asyncState);
        }
        
        private object[] OnEndExportConversations(System.IAsyncResult result) {
                this.EndExportConversations(result);
            return null;
        }
        
        private void OnExportConversationsCompleted(object state) {
            if ((this.ExportConversationsCompleted != null)) {
                System.ServiceModel.ClientBase<IExportData>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IExportData>.InvokeAsyncCompletedEventArgs)(state));
                this.ExportConversationsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ExportConversationsAsync(ExportWithAdditionalDataRequest request, string operationGuid) {
            this.ExportConversationsAsync(request, operationGuid, null);
        }
        
        public void ExportConversationsAsync(ExportWithAdditionalDataRequest request, string operationGuid, object userState) {
            if ((this.onBeginExportConversationsDelegate == null)) {
                this.onBeginExportConversationsDelegate = new System.ServiceModel.ClientBase<IExportData>.BeginOperationDelegate(this.OnBeginExportConversations);
            }
            if ((this.onEndExportConversationsDelegate == null)) {
                this.onEndExportConversationsDelegate = new System.ServiceModel.ClientBase<IExportData>.EndOperationDelegate(this.OnEndExportConversations);
            }
            if ((this.onExportConversationsCompletedDelegate == null)) {
                this.onExportConversationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnExportConversationsCompleted);
            }
            base.InvokeAsync(this.onBeginExportConversationsDelegate, new object[] {
                        request,
                        operationGuid}, this.onEndExportConversationsDelegate, this.onExportConversationsCompletedDelegate, userState);
        }
        
        public void ExportWhatsappConversations(ExportWithAdditionalDataRequest request, string operationGuid) {
            base.Channel.ExportWhatsappConversations(request, operationGuid);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginExportWhatsappConversations(ExportWithAdditionalDataRequest request, string operationGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginExportWhatsappConversations(request, operationGuid, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndExportWhatsappConversations(System.IAsyncResult result) {
            base.Channel.EndExportWhatsappConversations(result);
        }
        
        private System.IAsyncResult OnBeginExportWhatsappConversations(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ExportWithAdditionalDataRequest request = ((ExportWithAdditionalDataRequest)(inValues[0]));
            string operationGuid = ((string)(inValues[1]));
            return this.BeginExportWhatsappConversations(request, operationGuid, callback, asyncState);
        }
        
        private object[] OnEndExportWhatsappConversations(System.IAsyncResult result) {
                this.EndExportWhatsappConversations(result);
            return null;
        }
        
        private void OnExportWhatsappConversationsCompleted(object state) {
            if ((this.ExportWhatsappConversationsCompleted != null)) {
                System.ServiceModel.ClientBase<IExportData>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IExportData>.InvokeAsyncCompletedEventArgs)(state));
                this.ExportWhatsappConversationsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ExportWhatsappConversationsAsync(ExportWithAdditionalDataRequest request, string operationGuid) {
            this.ExportWhatsappConversationsAsync(request, operationGuid, null);
        }
        
        public void ExportWhatsappConversationsAsync(ExportWithAdditionalDataRequest request, string operationGuid, object userState) {
            if ((this.onBeginExportWhatsappConversationsDelegate == null)) {
                this.onBeginExportWhatsappConversationsDelegate = new System.ServiceModel.ClientBase<IExportData>.BeginOperationDelegate(this.OnBeginExportWhatsappConversations);
            }
            if ((this.onEndExportWhatsappConversationsDelegate == null)) {
                this.onEndExportWhatsappConversationsDelegate = new System.ServiceModel.ClientBase<IExportData>.EndOperationDelegate(this.OnEndExportWhatsappConversations);
            }
            if ((this.onExportWhatsappConversationsCompletedDelegate == null)) {
                this.onExportWhatsappConversationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnExportWhatsappConversationsCompleted);
            }
            base.InvokeAsync(this.onBeginExportWhatsappConversationsDelegate, new object[] {
                        request,
                        operationGuid}, this.onEndExportWhatsappConversationsDelegate, this.onExportWhatsappConversationsCompletedDelegate, userState);
        }
        
        public void ExportBrowserHistoryEntries(ExportDataRequest request, string operationGuid) {
            base.Channel.ExportBrowserHistoryEntries(request, operationGuid);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginExportBrowserHistoryEntries(ExportDataRequest request, string operationGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginExportBrowserHistoryEntries(request, operationGuid, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndExportBrowserHistoryEntries(System.IAsyncResult result) {
            base.Channel.EndExportBrowserHistoryEntries(result);
        }
        
        private System.IAsyncResult OnBeginExportBrowserHistoryEntries(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ExportDataRequest request = ((ExportDataRequest)(inValues[0]));
            string operationGuid = ((string)(inValues[1]));
            return this.BeginExportBrowserHistoryEntries(request, operationGuid, callback, asyncState);
        }
        
        private object[] OnEndExportBrowserHistoryEntries(System.IAsyncResult result) {
                this.EndExportBrowserHistoryEntries(result);
            return null;
        }
        
        private void OnExportBrowserHistoryEntriesCompleted(object state) {
            if ((this.ExportBrowserHistoryEntriesCompleted != null)) {
                System.ServiceModel.ClientBase<IExportData>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IExportData>.InvokeAsyncCompletedEventArgs)(state));
                this.ExportBrowserHistoryEntriesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ExportBrowserHistoryEntriesAsync(ExportDataRequest request, string operationGuid) {
            this.ExportBrowserHistoryEntriesAsync(request, operationGuid, null);
        }
        
        public void ExportBrowserHistoryEntriesAsync(ExportDataRequest request, string operationGuid, object userState) {
            if ((this.onBeginExportBrowserHistoryEntriesDelegate == null)) {
                this.onBeginExportBrowserHistoryEntriesDelegate = new System.ServiceModel.ClientBase<IExportData>.BeginOperationDelegate(this.OnBeginExportBrowserHistoryEntries);
            }
            if ((this.onEndExportBrowserHistoryEntriesDelegate == null)) {
                this.onEndExportBrowserHistoryEntriesDelegate = new System.ServiceModel.ClientBase<IExportData>.EndOperationDelegate(this.OnEndExportBrowserHistoryEntries);
            }
            if ((this.onExportBrowserHistoryEntriesCompletedDelegate == null)) {
                this.onExportBrowserHistoryEntriesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnExportBrowserHistoryEntriesCompleted);
            }
            base.InvokeAsync(this.onBeginExportBrowserHistoryEntriesDelegate, new object[] {
                        request,
                        operationGuid}, this.onEndExportBrowserHistoryEntriesDelegate, this.onExportBrowserHistoryEntriesCompletedDelegate, userState);
        }
        
        public void ExportContacts(ExportDataRequest request, string operationGuid) {
            base.Channel.ExportContacts(request, operationGuid);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginExportContacts(ExportDataRequest request, string operationGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginExportContacts(request, operationGuid, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndExportContacts(System.IAsyncResult result) {
            base.Channel.EndExportContacts(result);
        }
        
        private System.IAsyncResult OnBeginExportContacts(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ExportDataRequest request = ((ExportDataRequest)(inValues[0]));
            string operationGuid = ((string)(inValues[1]));
            return this.BeginExportContacts(request, operationGuid, callback, asyncState);
        }
        
        private object[] OnEndExportContacts(System.IAsyncResult result) {
                this.EndExportContacts(result);
            return null;
        }
        
        private void OnExportContactsCompleted(object state) {
            if ((this.ExportContactsCompleted != null)) {
                System.ServiceModel.ClientBase<IExportData>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IExportData>.InvokeAsyncCompletedEventArgs)(state));
                this.ExportContactsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ExportContactsAsync(ExportDataRequest request, string operationGuid) {
            this.ExportContactsAsync(request, operationGuid, null);
        }
        
        public void ExportContactsAsync(ExportDataRequest request, string operationGuid, object userState) {
            if ((this.onBeginExportContactsDelegate == null)) {
                this.onBeginExportContactsDelegate = new System.ServiceModel.ClientBase<IExportData>.BeginOperationDelegate(this.OnBeginExportContacts);
            }
            if ((this.onEndExportContactsDelegate == null)) {
                this.onEndExportContactsDelegate = new System.ServiceModel.ClientBase<IExportData>.EndOperationDelegate(this.OnEndExportContacts);
            }
            if ((this.onExportContactsCompletedDelegate == null)) {
                this.onExportContactsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnExportContactsCompleted);
            }
            base.InvokeAsync(this.onBeginExportContactsDelegate, new object[] {
                        request,
                        operationGuid}, this.onEndExportContactsDelegate, this.onExportContactsCompletedDelegate, userState);
        }
        
        public void ExportEvents(ExportDataRequest request, string operationGuid) {
            base.Channel.ExportEvents(request, operationGuid);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginExportEvents(ExportDataRequest request, string operationGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginExportEvents(request, operationGuid, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndExportEvents(System.IAsyncResult result) {
            base.Channel.EndExportEvents(result);
        }
        
        private System.IAsyncResult OnBeginExportEvents(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ExportDataRequest request = ((ExportDataRequest)(inValues[0]));
            string operationGuid = ((string)(inValues[1]));
            return this.BeginExportEvents(request, operationGuid, callback, asyncState);
        }
        
        private object[] OnEndExportEvents(System.IAsyncResult result) {
                this.EndExportEvents(result);
            return null;
        }
        
        private void OnExportEventsCompleted(object state) {
            if ((this.ExportEventsCompleted != null)) {
                System.ServiceModel.ClientBase<IExportData>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IExportData>.InvokeAsyncCompletedEventArgs)(state));
                this.ExportEventsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ExportEventsAsync(ExportDataRequest request, string operationGuid) {
            this.ExportEventsAsync(request, operationGuid, null);
        }
        
        public void ExportEventsAsync(ExportDataRequest request, string operationGuid, object userState) {
            if ((this.onBeginExportEventsDelegate == null)) {
                this.onBeginExportEventsDelegate = new System.ServiceModel.ClientBase<IExportData>.BeginOperationDelegate(this.OnBeginExportEvents);
            }
            if ((this.onEndExportEventsDelegate == null)) {
                this.onEndExportEventsDelegate = new System.ServiceModel.ClientBase<IExportData>.EndOperationDelegate(this.OnEndExportEvents);
            }
            if ((this.onExportEventsCompletedDelegate == null)) {
                this.onExportEventsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnExportEventsCompleted);
            }
            base.InvokeAsync(this.onBeginExportEventsDelegate, new object[] {
                        request,
                        operationGuid}, this.onEndExportEventsDelegate, this.onExportEventsCompletedDelegate, userState);
        }
        
        public void ExportCalls(ExportDataRequest request, string operationGuid) {
            base.Channel.ExportCalls(request, operationGuid);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginExportCalls(ExportDataRequest request, string operationGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginExportCalls(request, operationGuid, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndExportCalls(System.IAsyncResult result) {
            base.Channel.EndExportCalls(result);
        }
        
        private System.IAsyncResult OnBeginExportCalls(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ExportDataRequest request = ((ExportDataRequest)(inValues[0]));
            string operationGuid = ((string)(inValues[1]));
            return this.BeginExportCalls(request, operationGuid, callback, asyncState);
        }
        
        private object[] OnEndExportCalls(System.IAsyncResult result) {
                this.EndExportCalls(result);
            return null;
        }
        
        private void OnExportCallsCompleted(object state) {
            if ((this.ExportCallsCompleted != null)) {
                System.ServiceModel.ClientBase<IExportData>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IExportData>.InvokeAsyncCompletedEventArgs)(state));
                this.ExportCallsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ExportCallsAsync(ExportDataRequest request, string operationGuid) {
            this.ExportCallsAsync(request, operationGuid, null);
        }
        
        public void ExportCallsAsync(ExportDataRequest request, string operationGuid, object userState) {
            if ((this.onBeginExportCallsDelegate == null)) {
                this.onBeginExportCallsDelegate = new System.ServiceModel.ClientBase<IExportData>.BeginOperationDelegate(this.OnBeginExportCalls);
            }
            if ((this.onEndExportCallsDelegate == null)) {
                this.onEndExportCallsDelegate = new System.ServiceModel.ClientBase<IExportData>.EndOperationDelegate(this.OnEndExportCalls);
            }
            if ((this.onExportCallsCompletedDelegate == null)) {
                this.onExportCallsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnExportCallsCompleted);
            }
            base.InvokeAsync(this.onBeginExportCallsDelegate, new object[] {
                        request,
                        operationGuid}, this.onEndExportCallsDelegate, this.onExportCallsCompletedDelegate, userState);
        }
        
        public void ExportNotes(ExportDataRequest request, string operationGuid) {
            base.Channel.ExportNotes(request, operationGuid);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginExportNotes(ExportDataRequest request, string operationGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginExportNotes(request, operationGuid, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndExportNotes(System.IAsyncResult result) {
            base.Channel.EndExportNotes(result);
        }
        
        private System.IAsyncResult OnBeginExportNotes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ExportDataRequest request = ((ExportDataRequest)(inValues[0]));
            string operationGuid = ((string)(inValues[1]));
            return this.BeginExportNotes(request, operationGuid, callback, asyncState);
        }
        
        private object[] OnEndExportNotes(System.IAsyncResult result) {
                this.EndExportNotes(result);
            return null;
        }
        
        private void OnExportNotesCompleted(object state) {
            if ((this.ExportNotesCompleted != null)) {
                System.ServiceModel.ClientBase<IExportData>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IExportData>.InvokeAsyncCompletedEventArgs)(state));
                this.ExportNotesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ExportNotesAsync(ExportDataRequest request, string operationGuid) {
            this.ExportNotesAsync(request, operationGuid, null);
        }
        
        public void ExportNotesAsync(ExportDataRequest request, string operationGuid, object userState) {
            if ((this.onBeginExportNotesDelegate == null)) {
                this.onBeginExportNotesDelegate = new System.ServiceModel.ClientBase<IExportData>.BeginOperationDelegate(this.OnBeginExportNotes);
            }
            if ((this.onEndExportNotesDelegate == null)) {
                this.onEndExportNotesDelegate = new System.ServiceModel.ClientBase<IExportData>.EndOperationDelegate(this.OnEndExportNotes);
            }
            if ((this.onExportNotesCompletedDelegate == null)) {
                this.onExportNotesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnExportNotesCompleted);
            }
            base.InvokeAsync(this.onBeginExportNotesDelegate, new object[] {
                        request,
                        operationGuid}, this.onEndExportNotesDelegate, this.onExportNotesCompletedDelegate, userState);
        }
        
        public void ExportPhotos(ExportDataRequest request, string operationGuid) {
            base.Channel.ExportPhotos(request, operationGuid);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginExportPhotos(ExportDataRequest request, string operationGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginExportPhotos(request, operationGuid, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndExportPhotos(System.IAsyncResult result) {
            base.Channel.EndExportPhotos(result);
        }
        
        private System.IAsyncResult OnBeginExportPhotos(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ExportDataRequest request = ((ExportDataRequest)(inValues[0]));
            string operationGuid = ((string)(inValues[1]));
            return this.BeginExportPhotos(request, operationGuid, callback, asyncState);
        }
        
        private object[] OnEndExportPhotos(System.IAsyncResult result) {
                this.EndExportPhotos(result);
            return null;
        }
        
        private void OnExportPhotosCompleted(object state) {
            if ((this.ExportPhotosCompleted != null)) {
                System.ServiceModel.ClientBase<IExportData>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IExportData>.InvokeAsyncCompletedEventArgs)(state));
                this.ExportPhotosCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ExportPhotosAsync(ExportDataRequest request, string operationGuid) {
            this.ExportPhotosAsync(request, operationGuid, null);
        }
        
        public void ExportPhotosAsync(ExportDataRequest request, string operationGuid, object userState) {
            if ((this.onBeginExportPhotosDelegate == null)) {
                this.onBeginExportPhotosDelegate = new System.ServiceModel.ClientBase<IExportData>.BeginOperationDelegate(this.OnBeginExportPhotos);
            }
            if ((this.onEndExportPhotosDelegate == null)) {
                this.onEndExportPhotosDelegate = new System.ServiceModel.ClientBase<IExportData>.EndOperationDelegate(this.OnEndExportPhotos);
            }
            if ((this.onExportPhotosCompletedDelegate == null)) {
                this.onExportPhotosCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnExportPhotosCompleted);
            }
            base.InvokeAsync(this.onBeginExportPhotosDelegate, new object[] {
                        request,
                        operationGuid}, this.onEndExportPhotosDelegate, this.onExportPhotosCompletedDelegate, userState);
        }
        
        public void ExportVideos(ExportDataRequest request, string operationGuid) {
            base.Channel.ExportVideos(request, operationGuid);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginExportVideos(ExportDataRequest request, string operationGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginExportVideos(request, operationGuid, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndExportVideos(System.IAsyncResult result) {
            base.Channel.EndExportVideos(result);
        }
        
        private System.IAsyncResult OnBeginExportVideos(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ExportDataRequest request = ((ExportDataRequest)(inValues[0]));
            string operationGuid = ((string)(inValues[1]));
            return this.BeginExportVideos(request, operationGuid, callback, asyncState);
        }
        
        private object[] OnEndExportVideos(System.IAsyncResult result) {
                this.EndExportVideos(result);
            return null;
        }
        
        private void OnExportVideosCompleted(object state) {
            if ((this.ExportVideosCompleted != null)) {
                System.ServiceModel.ClientBase<IExportData>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IExportData>.InvokeAsyncCompletedEventArgs)(state));
                this.ExportVideosCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ExportVideosAsync(ExportDataRequest request, string operationGuid) {
            this.ExportVideosAsync(request, operationGuid, null);
        }
        
        public void ExportVideosAsync(ExportDataRequest request, string operationGuid, object userState) {
            if ((this.onBeginExportVideosDelegate == null)) {
                this.onBeginExportVideosDelegate = new System.ServiceModel.ClientBase<IExportData>.BeginOperationDelegate(this.OnBeginExportVideos);
            }
            if ((this.onEndExportVideosDelegate == null)) {
                this.onEndExportVideosDelegate = new System.ServiceModel.ClientBase<IExportData>.EndOperationDelegate(this.OnEndExportVideos);
            }
            if ((this.onExportVideosCompletedDelegate == null)) {
                this.onExportVideosCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnExportVideosCompleted);
            }
            base.InvokeAsync(this.onBeginExportVideosDelegate, new object[] {
                        request,
                        operationGuid}, this.onEndExportVideosDelegate, this.onExportVideosCompletedDelegate, userState);
        }
        
        public void ExportDataToPdf(ExportToPdfRequest request, string operationGuid) {
            base.Channel.ExportDataToPdf(request, operationGuid);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginExportDataToPdf(ExportToPdfRequest request, string operationGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginExportDataToPdf(request, operationGuid, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndExportDataToPdf(System.IAsyncResult result) {
            base.Channel.EndExportDataToPdf(result);
        }
        
        private System.IAsyncResult OnBeginExportDataToPdf(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ExportToPdfRequest request = ((ExportToPdfRequest)(inValues[0]));
            string operationGuid = ((string)(inValues[1]));
            return this.BeginExportDataToPdf(request, operationGuid, callback, asyncState);
        }
        
        private object[] OnEndExportDataToPdf(System.IAsyncResult result) {
                this.EndExportDataToPdf(result);
            return null;
        }
        
        private void OnExportDataToPdfCompleted(object state) {
            if ((this.ExportDataToPdfCompleted != null)) {
                System.ServiceModel.ClientBase<IExportData>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IExportData>.InvokeAsyncCompletedEventArgs)(state));
                this.ExportDataToPdfCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ExportDataToPdfAsync(ExportToPdfRequest request, string operationGuid) {
            this.ExportDataToPdfAsync(request, operationGuid, null);
        }
        
        public void ExportDataToPdfAsync(ExportToPdfRequest request, string operationGuid, object userState) {
            if ((this.onBeginExportDataToPdfDelegate == null)) {
                this.onBeginExportDataToPdfDelegate = new System.ServiceModel.ClientBase<IExportData>.BeginOperationDelegate(this.OnBeginExportDataToPdf);
            }
            if ((this.onEndExportDataToPdfDelegate == null)) {
                this.onEndExportDataToPdfDelegate = new System.ServiceModel.ClientBase<IExportData>.EndOperationDelegate(this.OnEndExportDataToPdf);
            }
            if ((this.onExportDataToPdfCompletedDelegate == null)) {
                this.onExportDataToPdfCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnExportDataToPdfCompleted);
            }
            base.InvokeAsync(this.onBeginExportDataToPdfDelegate, new object[] {
                        request,
                        operationGuid}, this.onEndExportDataToPdfDelegate, this.onExportDataToPdfCompletedDelegate, userState);
        }
        
        public void ExportDataFromSDCard(ExportDataFromSDCardRequest request, string operationGuid) {
            base.Channel.ExportDataFromSDCard(request, operationGuid);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginExportDataFromSDCard(ExportDataFromSDCardRequest request, string operationGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginExportDataFromSDCard(request, operationGuid, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndExportDataFromSDCard(System.IAsyncResult result) {
            base.Channel.EndExportDataFromSDCard(result);
        }
        
        private System.IAsyncResult OnBeginExportDataFromSDCard(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ExportDataFromSDCardRequest request = ((ExportDataFromSDCardRequest)(inValues[0]));
            string operationGuid = ((string)(inValues[1]));
            return this.BeginExportDataFromSDCard(request, operationGuid, callback, asyncState);
        }
        
        private object[] OnEndExportDataFromSDCard(System.IAsyncResult result) {
                this.EndExportDataFromSDCard(result);
            return null;
        }
        
        private void OnExportDataFromSDCardCompleted(object state) {
            if ((this.ExportDataFromSDCardCompleted != null)) {
                System.ServiceModel.ClientBase<IExportData>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IExportData>.InvokeAsyncCompletedEventArgs)(state));
                this.ExportDataFromSDCardCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ExportDataFromSDCardAsync(ExportDataFromSDCardRequest request, string operationGuid) {
            this.ExportDataFromSDCardAsync(request, operationGuid, null);
        }
        
        public void ExportDataFromSDCardAsync(ExportDataFromSDCardRequest request, string operationGuid, object userState) {
            if ((this.onBeginExportDataFromSDCardDelegate == null)) {
                this.onBeginExportDataFromSDCardDelegate = new System.ServiceModel.ClientBase<IExportData>.BeginOperationDelegate(this.OnBeginExportDataFromSDCard);
            }
            if ((this.onEndExportDataFromSDCardDelegate == null)) {
                this.onEndExportDataFromSDCardDelegate = new System.ServiceModel.ClientBase<IExportData>.EndOperationDelegate(this.OnEndExportDataFromSDCard);
            }
            if ((this.onExportDataFromSDCardCompletedDelegate == null)) {
                this.onExportDataFromSDCardCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnExportDataFromSDCardCompleted);
            }
            base.InvokeAsync(this.onBeginExportDataFromSDCardDelegate, new object[] {
                        request,
                        operationGuid}, this.onEndExportDataFromSDCardDelegate, this.onExportDataFromSDCardCompletedDelegate, userState);
        }
        
        public void CancelExportDataOperation(string operationGuid) {
            base.Channel.CancelExportDataOperation(operationGuid);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCancelExportDataOperation(string operationGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCancelExportDataOperation(operationGuid, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndCancelExportDataOperation(System.IAsyncResult result) {
            base.Channel.EndCancelExportDataOperation(result);
        }
        
        private System.IAsyncResult OnBeginCancelExportDataOperation(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string operationGuid = ((string)(inValues[0]));
            return this.BeginCancelExportDataOperation(operationGuid, callback, asyncState);
        }
        
        private object[] OnEndCancelExportDataOperation(System.IAsyncResult result) {
                this.EndCancelExportDataOperation(result);
            return null;
        }
        
        private void OnCancelExportDataOperationCompleted(object state) {
            if ((this.CancelExportDataOperationCompleted != null)) {
                System.ServiceModel.ClientBase<IExportData>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IExportData>.InvokeAsyncCompletedEventArgs)(state));
                this.CancelExportDataOperationCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CancelExportDataOperationAsync(string operationGuid) {
            this.CancelExportDataOperationAsync(operationGuid, null);
        }
        
        public void CancelExportDataOperationAsync(string operationGuid, object userState) {
            if ((this.onBeginCancelExportDataOperationDelegate == null)) {
                this.onBeginCancelExportDataOperationDelegate = new System.ServiceModel.ClientBase<IExportData>.BeginOperationDelegate(this.OnBeginCancelExportDataOperation);
            }
            if ((this.onEndCancelExportDataOperationDelegate == null)) {
                this.onEndCancelExportDataOperationDelegate = new System.ServiceModel.ClientBase<IExportData>.EndOperationDelegate(this.OnEndCancelExportDataOperation);
            }
            if ((this.onCancelExportDataOperationCompletedDelegate == null)) {
                this.onCancelExportDataOperationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCancelExportDataOperationCompleted);
            }
            base.InvokeAsync(this.onBeginCancelExportDataOperationDelegate, new object[] {
                        operationGuid}, this.onEndCancelExportDataOperationDelegate, this.onCancelExportDataOperationCompletedDelegate, userState);
        }
    }
}
#pragma warning restore 1591
