namespace ZALNETRO.WcfClient.RecoveryDataServiceReference {

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class RecoveryDataClient : System.ServiceModel.ClientBase<IRecoveryData>, IRecoveryData {
        private System.ServiceModel.ClientBase<IRecoveryData>.BeginOperationDelegate onBeginGetConversationsDelegate;
        private System.ServiceModel.ClientBase<IRecoveryData>.EndOperationDelegate onEndGetConversationsDelegate;
        private System.Threading.SendOrPostCallback onGetConversationsCompletedDelegate;
        private System.ServiceModel.ClientBase<IRecoveryData>.BeginOperationDelegate onBeginGetWhatsappConversationsDelegate;
        private System.ServiceModel.ClientBase<IRecoveryData>.EndOperationDelegate onEndGetWhatsappConversationsDelegate;
        private System.Threading.SendOrPostCallback onGetWhatsappConversationsCompletedDelegate;
        private System.ServiceModel.ClientBase<IRecoveryData>.BeginOperationDelegate onBeginGetMessagesDelegate;
        private System.ServiceModel.ClientBase<IRecoveryData>.EndOperationDelegate onEndGetMessagesDelegate;
        private System.Threading.SendOrPostCallback onGetMessagesCompletedDelegate;
        private System.ServiceModel.ClientBase<IRecoveryData>.BeginOperationDelegate onBeginGetMessagesCountDelegate;
        private System.ServiceModel.ClientBase<IRecoveryData>.EndOperationDelegate onEndGetMessagesCountDelegate;
        private System.Threading.SendOrPostCallback onGetMessagesCountCompletedDelegate;
        private System.ServiceModel.ClientBase<IRecoveryData>.BeginOperationDelegate onBeginGetWhatsappMessagesDelegate;
        private System.ServiceModel.ClientBase<IRecoveryData>.EndOperationDelegate onEndGetWhatsappMessagesDelegate;
        private System.Threading.SendOrPostCallback onGetWhatsappMessagesCompletedDelegate;
        private System.ServiceModel.ClientBase<IRecoveryData>.BeginOperationDelegate onBeginGetWhatsappMessagesCountDelegate;
        private System.ServiceModel.ClientBase<IRecoveryData>.EndOperationDelegate onEndGetWhatsappMessagesCountDelegate;
        private System.Threading.SendOrPostCallback onGetWhatsappMessagesCountCompletedDelegate;
        private System.ServiceModel.ClientBase<IRecoveryData>.BeginOperationDelegate onBeginGetContactsDelegate;
        private System.ServiceModel.ClientBase<IRecoveryData>.EndOperationDelegate onEndGetContactsDelegate;
        private System.Threading.SendOrPostCallback onGetContactsCompletedDelegate;
        private System.ServiceModel.ClientBase<IRecoveryData>.BeginOperationDelegate onBeginGetEventsDelegate;
        private System.ServiceModel.ClientBase<IRecoveryData>.EndOperationDelegate onEndGetEventsDelegate;
        private System.Threading.SendOrPostCallback onGetEventsCompletedDelegate;
        private System.ServiceModel.ClientBase<IRecoveryData>.BeginOperationDelegate onBeginGetPhotosDelegate;
        private System.ServiceModel.ClientBase<IRecoveryData>.EndOperationDelegate onEndGetPhotosDelegate;
        private System.Threading.SendOrPostCallback onGetPhotosCompletedDelegate;
        private System.ServiceModel.ClientBase<IRecoveryData>.BeginOperationDelegate onBeginGetVideosDelegate;
        private System.ServiceModel.ClientBase<IRecoveryData>.EndOperationDelegate onEndGetVideosDelegate;
        private System.Threading.SendOrPostCallback onGetVideosCompletedDelegate;
        private System.ServiceModel.ClientBase<IRecoveryData>.BeginOperationDelegate onBeginGetCallsDelegate;
        private System.ServiceModel.ClientBase<IRecoveryData>.EndOperationDelegate onEndGetCallsDelegate;
        private System.Threading.SendOrPostCallback onGetCallsCompletedDelegate;
        private System.ServiceModel.ClientBase<IRecoveryData>.BeginOperationDelegate onBeginGetNotesDelegate;
        private System.ServiceModel.ClientBase<IRecoveryData>.EndOperationDelegate onEndGetNotesDelegate;
        private System.Threading.SendOrPostCallback onGetNotesCompletedDelegate;
        private System.ServiceModel.ClientBase<IRecoveryData>.BeginOperationDelegate onBeginGetInternetDelegate;
        private System.ServiceModel.ClientBase<IRecoveryData>.EndOperationDelegate onEndGetInternetDelegate;
        private System.Threading.SendOrPostCallback onGetInternetCompletedDelegate;
        private System.ServiceModel.ClientBase<IRecoveryData>.BeginOperationDelegate onBeginGetFilesDelegate;
        private System.ServiceModel.ClientBase<IRecoveryData>.EndOperationDelegate onEndGetFilesDelegate;
        private System.Threading.SendOrPostCallback onGetFilesCompletedDelegate;

        public event System.EventHandler<GetConversationsCompletedEventArgs> GetConversationsCompleted;

        public event System.EventHandler<GetWhatsappConversationsCompletedEventArgs> GetWhatsappConversationsCompleted;

        public event System.EventHandler<GetMessagesCompletedEventArgs> GetMessagesCompleted;

        public event System.EventHandler<GetMessagesCountCompletedEventArgs> GetMessagesCountCompleted;

        public event System.EventHandler<GetWhatsappMessagesCompletedEventArgs> GetWhatsappMessagesCompleted;

        public event System.EventHandler<GetWhatsappMessagesCountCompletedEventArgs> GetWhatsappMessagesCountCompleted;

        public event System.EventHandler<GetContactsCompletedEventArgs> GetContactsCompleted;

        public event System.EventHandler<GetEventsCompletedEventArgs> GetEventsCompleted;

        public event System.EventHandler<GetPhotosCompletedEventArgs> GetPhotosCompleted;

        public event System.EventHandler<GetVideosCompletedEventArgs> GetVideosCompleted;

        public event System.EventHandler<GetCallsCompletedEventArgs> GetCallsCompleted;

        public event System.EventHandler<GetNotesCompletedEventArgs> GetNotesCompleted;

        public event System.EventHandler<GetInternetCompletedEventArgs> GetInternetCompleted;

        public event System.EventHandler<GetFilesCompletedEventArgs> GetFilesCompleted;

        public RecoveryDataClient() {
        }

        public RecoveryDataClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }

        public RecoveryDataClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public RecoveryDataClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public RecoveryDataClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        public Conversation[] GetConversations(ScanDescription scanDescription) {
            return base.Channel.GetConversations(scanDescription);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetConversations(ScanDescription scanDescription, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetConversations(scanDescription, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Conversation[] EndGetConversations(System.IAsyncResult result) {
            return base.Channel.EndGetConversations(result);
        }
        
        private System.IAsyncResult OnBeginGetConversations(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ScanDescription scanDescription = ((ScanDescription)(inValues[0]));
            return this.BeginGetConversations(scanDescription, callback, asyncState);
        }
        
        private object[] OnEndGetConversations(System.IAsyncResult result) {
            Conversation[] retVal = this.EndGetConversations(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetConversationsCompleted(object state) {
            if ((this.GetConversationsCompleted != null)) {
                System.ServiceModel.ClientBase<IRecoveryData>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IRecoveryData>.InvokeAsyncCompletedEventArgs)(state));
                this.GetConversationsCompleted(this, new GetConversationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetConversationsAsync(ScanDescription scanDescription) {
            this.GetConversationsAsync(scanDescription, null);
        }
        
        public void GetConversationsAsync(ScanDescription scanDescription, object userState) {
            if ((this.onBeginGetConversationsDelegate == null)) {
                this.onBeginGetConversationsDelegate = new System.ServiceModel.ClientBase<IRecoveryData>.BeginOperationDelegate(this.OnBeginGetConversations);
            }
            if ((this.onEndGetConversationsDelegate == null)) {
                this.onEndGetConversationsDelegate = new System.ServiceModel.ClientBase<IRecoveryData>.EndOperationDelegate(this.OnEndGetConversations);
            }
            if ((this.onGetConversationsCompletedDelegate == null)) {
                this.onGetConversationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetConversationsCompleted);
            }
            base.InvokeAsync(this.onBeginGetConversationsDelegate, new object[] {
                        scanDescription}, this.onEndGetConversationsDelegate, this.onGetConversationsCompletedDelegate, userState);
        }

        public WhatsappConversation[] GetWhatsappConversations(ScanDescription scanDescription) {
            return base.Channel.GetWhatsappConversations(scanDescription);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetWhatsappConversations(ScanDescription scanDescription, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetWhatsappConversations(scanDescription, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public WhatsappConversation[] EndGetWhatsappConversations(System.IAsyncResult result) {
            return base.Channel.EndGetWhatsappConversations(result);
        }
        
        private System.IAsyncResult OnBeginGetWhatsappConversations(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ScanDescription scanDescription = ((ScanDescription)(inValues[0]));
            return this.BeginGetWhatsappConversations(scanDescription, callback, asyncState);
        }
        
        private object[] OnEndGetWhatsappConversations(System.IAsyncResult result) {
            WhatsappConversation[] retVal = this.EndGetWhatsappConversations(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetWhatsappConversationsCompleted(object state) {
            if ((this.GetWhatsappConversationsCompleted != null)) {
                System.ServiceModel.ClientBase<IRecoveryData>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IRecoveryData>.InvokeAsyncCompletedEventArgs)(state));
                this.GetWhatsappConversationsCompleted(this, new GetWhatsappConversationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetWhatsappConversationsAsync(ScanDescription scanDescription) {
            this.GetWhatsappConversationsAsync(scanDescription, null);
        }
        
        public void GetWhatsappConversationsAsync(ScanDescription scanDescription, object userState) {
            if ((this.onBeginGetWhatsappConversationsDelegate == null)) {
                this.onBeginGetWhatsappConversationsDelegate = new System.ServiceModel.ClientBase<IRecoveryData>.BeginOperationDelegate(this.OnBeginGetWhatsappConversations);
            }
            if ((this.onEndGetWhatsappConversationsDelegate == null)) {
                this.onEndGetWhatsappConversationsDelegate = new System.ServiceModel.ClientBase<IRecoveryData>.EndOperationDelegate(this.OnEndGetWhatsappConversations);
            }
            if ((this.onGetWhatsappConversationsCompletedDelegate == null)) {
                this.onGetWhatsappConversationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetWhatsappConversationsCompleted);
            }
            base.InvokeAsync(this.onBeginGetWhatsappConversationsDelegate, new object[] {
                        scanDescription}, this.onEndGetWhatsappConversationsDelegate, this.onGetWhatsappConversationsCompletedDelegate, userState);
        }
        
        public Message[] GetMessages(ScanDescription scanDescription, long conversationId) {
            return base.Channel.GetMessages(scanDescription, conversationId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetMessages(ScanDescription scanDescription, long conversationId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMessages(scanDescription, conversationId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Message[] EndGetMessages(System.IAsyncResult result) {
            return base.Channel.EndGetMessages(result);
        }
        
        private System.IAsyncResult OnBeginGetMessages(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ScanDescription scanDescription = ((ScanDescription)(inValues[0]));
            long conversationId = ((long)(inValues[1]));
            return this.BeginGetMessages(scanDescription, conversationId, callback, asyncState);
        }
        
        private object[] OnEndGetMessages(System.IAsyncResult result) {
            Message[] retVal = this.EndGetMessages(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetMessagesCompleted(object state) {
            if ((this.GetMessagesCompleted != null)) {
                System.ServiceModel.ClientBase<IRecoveryData>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IRecoveryData>.InvokeAsyncCompletedEventArgs)(state));
                this.GetMessagesCompleted(this, new GetMessagesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetMessagesAsync(ScanDescription scanDescription, long conversationId) {
            this.GetMessagesAsync(scanDescription, conversationId, null);
        }
        
        public void GetMessagesAsync(ScanDescription scanDescription, long conversationId, object userState) {
            if ((this.onBeginGetMessagesDelegate == null)) {
                this.onBeginGetMessagesDelegate = new System.ServiceModel.ClientBase<IRecoveryData>.BeginOperationDelegate(this.OnBeginGetMessages);
            }
            if ((this.onEndGetMessagesDelegate == null)) {
                this.onEndGetMessagesDelegate = new System.ServiceModel.ClientBase<IRecoveryData>.EndOperationDelegate(this.OnEndGetMessages);
            }
            if ((this.onGetMessagesCompletedDelegate == null)) {
                this.onGetMessagesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMessagesCompleted);
            }
            base.InvokeAsync(this.onBeginGetMessagesDelegate, new object[] {
                        scanDescription,
                        conversationId}, this.onEndGetMessagesDelegate, this.onGetMessagesCompletedDelegate, userState);
        }

        public int GetMessagesCount(ScanDescription scanDescription, long conversationId) {
            return base.Channel.GetMessagesCount(scanDescription, conversationId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetMessagesCount(ScanDescription scanDescription, long conversationId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMessagesCount(scanDescription, conversationId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndGetMessagesCount(System.IAsyncResult result) {
            return base.Channel.EndGetMessagesCount(result);
        }
        
        private System.IAsyncResult OnBeginGetMessagesCount(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ScanDescription scanDescription = ((ScanDescription)(inValues[0]));
            long conversationId = ((long)(inValues[1]));
            return this.BeginGetMessagesCount(scanDescription, conversationId, callback, asyncState);
        }
        
        private object[] OnEndGetMessagesCount(System.IAsyncResult result) {
            int retVal = this.EndGetMessagesCount(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetMessagesCountCompleted(object state) {
            if ((this.GetMessagesCountCompleted != null)) {
                System.ServiceModel.ClientBase<IRecoveryData>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IRecoveryData>.InvokeAsyncCompletedEventArgs)(state));
                this.GetMessagesCountCompleted(this, new GetMessagesCountCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetMessagesCountAsync(ScanDescription scanDescription, long conversationId) {
            this.GetMessagesCountAsync(scanDescription, conversationId, null);
        }
        
        public void GetMessagesCountAsync(ScanDescription scanDescription, long conversationId, object userState) {
            if ((this.onBeginGetMessagesCountDelegate == null)) {
                this.onBeginGetMessagesCountDelegate = new System.ServiceModel.ClientBase<IRecoveryData>.BeginOperationDelegate(this.OnBeginGetMessagesCount);
            }
            if ((this.onEndGetMessagesCountDelegate == null)) {
                this.onEndGetMessagesCountDelegate = new System.ServiceModel.ClientBase<IRecoveryData>.EndOperationDelegate(this.OnEndGetMessagesCount);
            }
            if ((this.onGetMessagesCountCompletedDelegate == null)) {
                this.onGetMessagesCountCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMessagesCountCompleted);
            }
            base.InvokeAsync(this.onBeginGetMessagesCountDelegate, new object[] {
                        scanDescription,
                        conversationId}, this.onEndGetMessagesCountDelegate, this.onGetMessagesCountCompletedDelegate, userState);
        }
        
        public WhatsappMessage[] GetWhatsappMessages(ScanDescription scanDescription, long conversationId) {
            return base.Channel.GetWhatsappMessages(scanDescription, conversationId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetWhatsappMessages(ScanDescription scanDescription, long conversationId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetWhatsappMessages(scanDescription, conversationId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public WhatsappMessage[] EndGetWhatsappMessages(System.IAsyncResult result) {
            return base.Channel.EndGetWhatsappMessages(result);
        }
        
        private System.IAsyncResult OnBeginGetWhatsappMessages(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ScanDescription scanDescription = ((ScanDescription)(inValues[0]));
            long conversationId = ((long)(inValues[1]));
            return this.BeginGetWhatsappMessages(scanDescription, conversationId, callback, asyncState);
        }
        
        private object[] OnEndGetWhatsappMessages(System.IAsyncResult result) {
            WhatsappMessage[] retVal = this.EndGetWhatsappMessages(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetWhatsappMessagesCompleted(object state) {
            if ((this.GetWhatsappMessagesCompleted != null)) {
                System.ServiceModel.ClientBase<IRecoveryData>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IRecoveryData>.InvokeAsyncCompletedEventArgs)(state));
                this.GetWhatsappMessagesCompleted(this, new GetWhatsappMessagesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetWhatsappMessagesAsync(ScanDescription scanDescription, long conversationId) {
            this.GetWhatsappMessagesAsync(scanDescription, conversationId, null);
        }
        
        public void GetWhatsappMessagesAsync(ScanDescription scanDescription, long conversationId, object userState) {
            if ((this.onBeginGetWhatsappMessagesDelegate == null)) {
                this.onBeginGetWhatsappMessagesDelegate = new System.ServiceModel.ClientBase<IRecoveryData>.BeginOperationDelegate(this.OnBeginGetWhatsappMessages);
            }
            if ((this.onEndGetWhatsappMessagesDelegate == null)) {
                this.onEndGetWhatsappMessagesDelegate = new System.ServiceModel.ClientBase<IRecoveryData>.EndOperationDelegate(this.OnEndGetWhatsappMessages);
            }
            if ((this.onGetWhatsappMessagesCompletedDelegate == null)) {
                this.onGetWhatsappMessagesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetWhatsappMessagesCompleted);
            }
            base.InvokeAsync(this.onBeginGetWhatsappMessagesDelegate, new object[] {
                        scanDescription,
                        conversationId}, this.onEndGetWhatsappMessagesDelegate, this.onGetWhatsappMessagesCompletedDelegate, userState);
        }

        public int GetWhatsappMessagesCount(ScanDescription scanDescription, long conversationId) {
            return base.Channel.GetWhatsappMessagesCount(scanDescription, conversationId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetWhatsappMessagesCount(ScanDescription scanDescription, long conversationId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetWhatsappMessagesCount(scanDescription, conversationId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndGetWhatsappMessagesCount(System.IAsyncResult result) {
            return base.Channel.EndGetWhatsappMessagesCount(result);
        }
        
        private System.IAsyncResult OnBeginGetWhatsappMessagesCount(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ScanDescription scanDescription = ((ScanDescription)(inValues[0]));
            long conversationId = ((long)(inValues[1]));
            return this.BeginGetWhatsappMessagesCount(scanDescription, conversationId, callback, asyncState);
        }
        
        private object[] OnEndGetWhatsappMessagesCount(System.IAsyncResult result) {
            int retVal = this.EndGetWhatsappMessagesCount(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetWhatsappMessagesCountCompleted(object state) {
            if ((this.GetWhatsappMessagesCountCompleted != null)) {
                System.ServiceModel.ClientBase<IRecoveryData>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IRecoveryData>.InvokeAsyncCompletedEventArgs)(state));
                this.GetWhatsappMessagesCountCompleted(this, new GetWhatsappMessagesCountCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetWhatsappMessagesCountAsync(ScanDescription scanDescription, long conversationId) {
            this.GetWhatsappMessagesCountAsync(scanDescription, conversationId, null);
        }
        
        public void GetWhatsappMessagesCountAsync(ScanDescription scanDescription, long conversationId, object userState) {
            if ((this.onBeginGetWhatsappMessagesCountDelegate == null)) {
                this.onBeginGetWhatsappMessagesCountDelegate = new System.ServiceModel.ClientBase<IRecoveryData>.BeginOperationDelegate(this.OnBeginGetWhatsappMessagesCount);
            }
            if ((this.onEndGetWhatsappMessagesCountDelegate == null)) {
                this.onEndGetWhatsappMessagesCountDelegate = new System.ServiceModel.ClientBase<IRecoveryData>.EndOperationDelegate(this.OnEndGetWhatsappMessagesCount);
            }
            if ((this.onGetWhatsappMessagesCountCompletedDelegate == null)) {
                this.onGetWhatsappMessagesCountCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetWhatsappMessagesCountCompleted);
            }
            base.InvokeAsync(this.onBeginGetWhatsappMessagesCountDelegate, new object[] {
                        scanDescription,
                        conversationId}, this.onEndGetWhatsappMessagesCountDelegate, this.onGetWhatsappMessagesCountCompletedDelegate, userState);
        }
        
        public Contact[] GetContacts(ScanDescription scanDescription) {
            return base.Channel.GetContacts(scanDescription);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetContacts(ScanDescription scanDescription, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetContacts(scanDescription, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Contact[] EndGetContacts(System.IAsyncResult result) {
            return base.Channel.EndGetContacts(result);
        }
        
        private System.IAsyncResult OnBeginGetContacts(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ScanDescription scanDescription = ((ScanDescription)(inValues[0]));
            return this.BeginGetContacts(scanDescription, callback, asyncState);
        }
        
        private object[] OnEndGetContacts(System.IAsyncResult result) {
            Contact[] retVal = this.EndGetContacts(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetContactsCompleted(object state) {
            if ((this.GetContactsCompleted != null)) {
                System.ServiceModel.ClientBase<IRecoveryData>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IRecoveryData>.InvokeAsyncCompletedEventArgs)(state));
                this.GetContactsCompleted(this, new GetContactsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetContactsAsync(ScanDescription scanDescription) {
            this.GetContactsAsync(scanDescription, null);
        }
        
        public void GetContactsAsync(ScanDescription scanDescription, object userState) {
            if ((this.onBeginGetContactsDelegate == null)) {
                this.onBeginGetContactsDelegate = new System.ServiceModel.ClientBase<IRecoveryData>.BeginOperationDelegate(this.OnBeginGetContacts);
            }
            if ((this.onEndGetContactsDelegate == null)) {
                this.onEndGetContactsDelegate = new System.ServiceModel.ClientBase<IRecoveryData>.EndOperationDelegate(this.OnEndGetContacts);
            }
            if ((this.onGetContactsCompletedDelegate == null)) {
                this.onGetContactsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetContactsCompleted);
            }
            base.InvokeAsync(this.onBeginGetContactsDelegate, new object[] {
                        scanDescription}, this.onEndGetContactsDelegate, this.onGetContactsCompletedDelegate, userState);
        }
        
        public Event[] GetEvents(ScanDescription scanDescription) {
            return base.Channel.GetEvents(scanDescription);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetEvents(ScanDescription scanDescription, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetEvents(scanDescription, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Event[] EndGetEvents(System.IAsyncResult result) {
            return base.Channel.EndGetEvents(result);
        }
        
        private System.IAsyncResult OnBeginGetEvents(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ScanDescription scanDescription = ((ScanDescription)(inValues[0]));
            return this.BeginGetEvents(scanDescription, callback, asyncState);
        }
        
        private object[] OnEndGetEvents(System.IAsyncResult result) {
            Event[] retVal = this.EndGetEvents(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetEventsCompleted(object state) {
            if ((this.GetEventsCompleted != null)) {
                System.ServiceModel.ClientBase<IRecoveryData>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IRecoveryData>.InvokeAsyncCompletedEventArgs)(state));
                this.GetEventsCompleted(this, new GetEventsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetEventsAsync(ScanDescription scanDescription) {
            this.GetEventsAsync(scanDescription, null);
        }
        
        public void GetEventsAsync(ScanDescription scanDescription, object userState) {
            if ((this.onBeginGetEventsDelegate == null)) {
                this.onBeginGetEventsDelegate = new System.ServiceModel.ClientBase<IRecoveryData>.BeginOperationDelegate(this.OnBeginGetEvents);
            }
            if ((this.onEndGetEventsDelegate == null)) {
                this.onEndGetEventsDelegate = new System.ServiceModel.ClientBase<IRecoveryData>.EndOperationDelegate(this.OnEndGetEvents);
            }
            if ((this.onGetEventsCompletedDelegate == null)) {
                this.onGetEventsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetEventsCompleted);
            }
            base.InvokeAsync(this.onBeginGetEventsDelegate, new object[] {
                        scanDescription}, this.onEndGetEventsDelegate, this.onGetEventsCompletedDelegate, userState);
        }
        
        public Photo[] GetPhotos(ScanDescription scanDescription) {
            return base.Channel.GetPhotos(scanDescription);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetPhotos(ScanDescription scanDescription, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetPhotos(scanDescription, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Photo[] EndGetPhotos(System.IAsyncResult result) {
            return base.Channel.EndGetPhotos(result);
        }
        
        private System.IAsyncResult OnBeginGetPhotos(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ScanDescription scanDescription = ((ScanDescription)(inValues[0]));
            return this.BeginGetPhotos(scanDescription, callback, asyncState);
        }
        
        private object[] OnEndGetPhotos(System.IAsyncResult result) {
            Photo[] retVal = this.EndGetPhotos(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetPhotosCompleted(object state) {
            if ((this.GetPhotosCompleted != null)) {
                System.ServiceModel.ClientBase<IRecoveryData>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IRecoveryData>.InvokeAsyncCompletedEventArgs)(state));
                this.GetPhotosCompleted(this, new GetPhotosCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetPhotosAsync(ScanDescription scanDescription) {
            this.GetPhotosAsync(scanDescription, null);
        }
        
        public void GetPhotosAsync(ScanDescription scanDescription, object userState) {
            if ((this.onBeginGetPhotosDelegate == null)) {
                this.onBeginGetPhotosDelegate = new System.ServiceModel.ClientBase<IRecoveryData>.BeginOperationDelegate(this.OnBeginGetPhotos);
            }
            if ((this.onEndGetPhotosDelegate == null)) {
                this.onEndGetPhotosDelegate = new System.ServiceModel.ClientBase<IRecoveryData>.EndOperationDelegate(this.OnEndGetPhotos);
            }
            if ((this.onGetPhotosCompletedDelegate == null)) {
                this.onGetPhotosCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPhotosCompleted);
            }
            base.InvokeAsync(this.onBeginGetPhotosDelegate, new object[] {
                        scanDescription}, this.onEndGetPhotosDelegate, this.onGetPhotosCompletedDelegate, userState);
        }
        
        public Video[] GetVideos(ScanDescription scanDescription) {
            return base.Channel.GetVideos(scanDescription);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetVideos(ScanDescription scanDescription, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetVideos(scanDescription, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Video[] EndGetVideos(System.IAsyncResult result) {
            return base.Channel.EndGetVideos(result);
        }
        
        private System.IAsyncResult OnBeginGetVideos(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ScanDescription scanDescription = ((ScanDescription)(inValues[0]));
            return this.BeginGetVideos(scanDescription, callback, asyncState);
        }
        
        private object[] OnEndGetVideos(System.IAsyncResult result) {
            Video[] retVal = this.EndGetVideos(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetVideosCompleted(object state) {
            if ((this.GetVideosCompleted != null)) {
                System.ServiceModel.ClientBase<IRecoveryData>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IRecoveryData>.InvokeAsyncCompletedEventArgs)(state));
                this.GetVideosCompleted(this, new GetVideosCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetVideosAsync(ScanDescription scanDescription) {
            this.GetVideosAsync(scanDescription, null);
        }
        
        public void GetVideosAsync(ScanDescription scanDescription, object userState) {
            if ((this.onBeginGetVideosDelegate == null)) {
                this.onBeginGetVideosDelegate = new System.ServiceModel.ClientBase<IRecoveryData>.BeginOperationDelegate(this.OnBeginGetVideos);
            }
            if ((this.onEndGetVideosDelegate == null)) {
                this.onEndGetVideosDelegate = new System.ServiceModel.ClientBase<IRecoveryData>.EndOperationDelegate(this.OnEndGetVideos);
            }
            if ((this.onGetVideosCompletedDelegate == null)) {
                this.onGetVideosCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetVideosCompleted);
            }
            base.InvokeAsync(this.onBeginGetVideosDelegate, new object[] {
                        scanDescription}, this.onEndGetVideosDelegate, this.onGetVideosCompletedDelegate, userState);
        }
        
        public Call[] GetCalls(ScanDescription scanDescription) {
            return base.Channel.GetCalls(scanDescription);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCalls(ScanDescription scanDescription, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCalls(scanDescription, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Call[] EndGetCalls(System.IAsyncResult result) {
            return base.Channel.EndGetCalls(result);
        }
        
        private System.IAsyncResult OnBeginGetCalls(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ScanDescription scanDescription = ((ScanDescription)(inValues[0]));
            return this.BeginGetCalls(scanDescription, callback, asyncState);
        }
        
        private object[] OnEndGetCalls(System.IAsyncResult result) {
            Call[] retVal = this.EndGetCalls(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetCallsCompleted(object state) {
            if ((this.GetCallsCompleted != null)) {
                System.ServiceModel.ClientBase<IRecoveryData>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IRecoveryData>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCallsCompleted(this, new GetCallsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetCallsAsync(ScanDescription scanDescription) {
            this.GetCallsAsync(scanDescription, null);
        }
        
        public void GetCallsAsync(ScanDescription scanDescription, object userState) {
            if ((this.onBeginGetCallsDelegate == null)) {
                this.onBeginGetCallsDelegate = new System.ServiceModel.ClientBase<IRecoveryData>.BeginOperationDelegate(this.OnBeginGetCalls);
            }
            if ((this.onEndGetCallsDelegate == null)) {
                this.onEndGetCallsDelegate = new System.ServiceModel.ClientBase<IRecoveryData>.EndOperationDelegate(this.OnEndGetCalls);
            }
            if ((this.onGetCallsCompletedDelegate == null)) {
                this.onGetCallsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCallsCompleted);
            }
            base.InvokeAsync(this.onBeginGetCallsDelegate, new object[] {
                        scanDescription}, this.onEndGetCallsDelegate, this.onGetCallsCompletedDelegate, userState);
        }
        
        public Note[] GetNotes(ScanDescription scanDescription) {
            return base.Channel.GetNotes(scanDescription);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetNotes(ScanDescription scanDescription, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetNotes(scanDescription, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Note[] EndGetNotes(System.IAsyncResult result) {
            return base.Channel.EndGetNotes(result);
        }
        
        private System.IAsyncResult OnBeginGetNotes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ScanDescription scanDescription = ((ScanDescription)(inValues[0]));
            return this.BeginGetNotes(scanDescription, callback, asyncState);
        }
        
        private object[] OnEndGetNotes(System.IAsyncResult result) {
            Note[] retVal = this.EndGetNotes(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetNotesCompleted(object state) {
            if ((this.GetNotesCompleted != null)) {
                System.ServiceModel.ClientBase<IRecoveryData>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IRecoveryData>.InvokeAsyncCompletedEventArgs)(state));
                this.GetNotesCompleted(this, new GetNotesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetNotesAsync(ScanDescription scanDescription) {
            this.GetNotesAsync(scanDescription, null);
        }
        
        public void GetNotesAsync(ScanDescription scanDescription, object userState) {
            if ((this.onBeginGetNotesDelegate == null)) {
                this.onBeginGetNotesDelegate = new System.ServiceModel.ClientBase<IRecoveryData>.BeginOperationDelegate(this.OnBeginGetNotes);
            }
            if ((this.onEndGetNotesDelegate == null)) {
                this.onEndGetNotesDelegate = new System.ServiceModel.ClientBase<IRecoveryData>.EndOperationDelegate(this.OnEndGetNotes);
            }
            if ((this.onGetNotesCompletedDelegate == null)) {
                this.onGetNotesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetNotesCompleted);
            }
            base.InvokeAsync(this.onBeginGetNotesDelegate, new object[] {
                        scanDescription}, this.onEndGetNotesDelegate, this.onGetNotesCompletedDelegate, userState);
        }
        
        public BrowserHistoryEntry[] GetInternet(ScanDescription scanDescription) {
            return base.Channel.GetInternet(scanDescription);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetInternet(ScanDescription scanDescription, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetInternet(scanDescription, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public BrowserHistoryEntry[] EndGetInternet(System.IAsyncResult result) {
            return base.Channel.EndGetInternet(result);
        }
        
        private System.IAsyncResult OnBeginGetInternet(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ScanDescription scanDescription = ((ScanDescription)(inValues[0]));
            return this.BeginGetInternet(scanDescription, callback, asyncState);
        }
        
        private object[] OnEndGetInternet(System.IAsyncResult result) {
            BrowserHistoryEntry[] retVal = this.EndGetInternet(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetInternetCompleted(object state) {
            if ((this.GetInternetCompleted != null)) {
                System.ServiceModel.ClientBase<IRecoveryData>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IRecoveryData>.InvokeAsyncCompletedEventArgs)(state));
                this.GetInternetCompleted(this, new GetInternetCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetInternetAsync(ScanDescription scanDescription) {
            this.GetInternetAsync(scanDescription, null);
        }
        
        public void GetInternetAsync(ScanDescription scanDescription, object userState) {
            if ((this.onBeginGetInternetDelegate == null)) {
                this.onBeginGetInternetDelegate = new System.ServiceModel.ClientBase<IRecoveryData>.BeginOperationDelegate(this.OnBeginGetInternet);
            }
            if ((this.onEndGetInternetDelegate == null)) {
                this.onEndGetInternetDelegate = new System.ServiceModel.ClientBase<IRecoveryData>.EndOperationDelegate(this.OnEndGetInternet);
            }
            if ((this.onGetInternetCompletedDelegate == null)) {
                this.onGetInternetCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetInternetCompleted);
            }
            base.InvokeAsync(this.onBeginGetInternetDelegate, new object[] {
                        scanDescription}, this.onEndGetInternetDelegate, this.onGetInternetCompletedDelegate, userState);
        }
        
        public File[] GetFiles(ScanDescription scanDescription, ZALNETRO.Enums.ContentType fileType) {
            return base.Channel.GetFiles(scanDescription, fileType);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetFiles(ScanDescription scanDescription, ZALNETRO.Enums.ContentType fileType, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetFiles(scanDescription, fileType, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public File[] EndGetFiles(System.IAsyncResult result) {
            return base.Channel.EndGetFiles(result);
        }
        
        private System.IAsyncResult OnBeginGetFiles(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ScanDescription scanDescription = ((ScanDescription)(inValues[0]));
            ZALNETRO.Enums.ContentType fileType = ((ZALNETRO.Enums.ContentType)(inValues[1]));
            return this.BeginGetFiles(scanDescription, fileType, callback, asyncState);
        }
        
        private object[] OnEndGetFiles(System.IAsyncResult result) {
            File[] retVal = this.EndGetFiles(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetFilesCompleted(object state) {
            if ((this.GetFilesCompleted != null)) {
                System.ServiceModel.ClientBase<IRecoveryData>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IRecoveryData>.InvokeAsyncCompletedEventArgs)(state));
                this.GetFilesCompleted(this, new GetFilesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetFilesAsync(ScanDescription scanDescription, ZALNETRO.Enums.ContentType fileType) {
            this.GetFilesAsync(scanDescription, fileType, null);
        }
        
        public void GetFilesAsync(ScanDescription scanDescription, ZALNETRO.Enums.ContentType fileType, object userState) {
            if ((this.onBeginGetFilesDelegate == null)) {
                this.onBeginGetFilesDelegate = new System.ServiceModel.ClientBase<IRecoveryData>.BeginOperationDelegate(this.OnBeginGetFiles);
            }
            if ((this.onEndGetFilesDelegate == null)) {
                this.onEndGetFilesDelegate = new System.ServiceModel.ClientBase<IRecoveryData>.EndOperationDelegate(this.OnEndGetFiles);
            }
            if ((this.onGetFilesCompletedDelegate == null)) {
                this.onGetFilesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetFilesCompleted);
            }
            base.InvokeAsync(this.onBeginGetFilesDelegate, new object[] {
                        scanDescription,
                        fileType}, this.onEndGetFilesDelegate, this.onGetFilesCompletedDelegate, userState);
        }
    }
}
