namespace ZALNETRO.WcfClient.RecoveryDataServiceReference
{
    using System;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class RestoreDataClient : System.ServiceModel.ClientBase<IRestoreData>, IRestoreData
    {

        private BeginOperationDelegate onBeginCheckRecoveryAppInstalledDelegate;

        private EndOperationDelegate onEndCheckRecoveryAppInstalledDelegate;

        private System.Threading.SendOrPostCallback onCheckRecoveryAppInstalledCompletedDelegate;

        private BeginOperationDelegate onBeginRestoreConversationsDelegate;

        private EndOperationDelegate onEndRestoreConversationsDelegate;

        private System.Threading.SendOrPostCallback onRestoreConversationsCompletedDelegate;

        private BeginOperationDelegate onBeginRestoreWhatsappConversationsDelegate;

        private EndOperationDelegate onEndRestoreWhatsappConversationsDelegate;

        private System.Threading.SendOrPostCallback onRestoreWhatsappConversationsCompletedDelegate;

        private BeginOperationDelegate onBeginRestoreContactsDelegate;

        private EndOperationDelegate onEndRestoreContactsDelegate;

        private System.Threading.SendOrPostCallback onRestoreContactsCompletedDelegate;

        private BeginOperationDelegate onBeginRestoreEventsDelegate;

        private EndOperationDelegate onEndRestoreEventsDelegate;

        private System.Threading.SendOrPostCallback onRestoreEventsCompletedDelegate;

        private BeginOperationDelegate onBeginRestoreCallsDelegate;

        private EndOperationDelegate onEndRestoreCallsDelegate;

        private System.Threading.SendOrPostCallback onRestoreCallsCompletedDelegate;

        private BeginOperationDelegate onBeginRestoreNotesDelegate;

        private EndOperationDelegate onEndRestoreNotesDelegate;

        private System.Threading.SendOrPostCallback onRestoreNotesCompletedDelegate;

        public RestoreDataClient()
        {
        }

        public RestoreDataClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }

        public RestoreDataClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public RestoreDataClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public RestoreDataClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }

        public event System.EventHandler<RecoveryDataServiceReference.CheckRecoveryAppInstalledCompletedEventArgs> CheckRecoveryAppInstalledCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> RestoreConversationsCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> RestoreWhatsappConversationsCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> RestoreContactsCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> RestoreEventsCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> RestoreCallsCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> RestoreNotesCompleted;

        public bool CheckRecoveryAppInstalled(ZALNETRO.Enums.DeviceType deviceType, string deviceUdid)
        {
            return base.Channel.CheckRecoveryAppInstalled(deviceType, deviceUdid);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCheckRecoveryAppInstalled(ZALNETRO.Enums.DeviceType deviceType, string deviceUdid, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginCheckRecoveryAppInstalled(deviceType, deviceUdid, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndCheckRecoveryAppInstalled(System.IAsyncResult result)
        {
            return base.Channel.EndCheckRecoveryAppInstalled(result);
        }

        private System.IAsyncResult OnBeginCheckRecoveryAppInstalled(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            ZALNETRO.Enums.DeviceType deviceType = ((ZALNETRO.Enums.DeviceType)(inValues[0]));
            string deviceUdid = ((string)(inValues[1]));
            return this.BeginCheckRecoveryAppInstalled(deviceType, deviceUdid, callback, asyncState);
        }

        private object[] OnEndCheckRecoveryAppInstalled(System.IAsyncResult result)
        {
            bool retVal = this.EndCheckRecoveryAppInstalled(result);
            return new object[] {
                    retVal};
        }

        private void OnCheckRecoveryAppInstalledCompleted(object state)
        {
            if ((this.CheckRecoveryAppInstalledCompleted != null))
            {
                System.ServiceModel.ClientBase<IRestoreData>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IRestoreData>.InvokeAsyncCompletedEventArgs)(state));
                this.CheckRecoveryAppInstalledCompleted(this, new CheckRecoveryAppInstalledCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void CheckRecoveryAppInstalledAsync(ZALNETRO.Enums.DeviceType deviceType, string deviceUdid)
        {
            this.CheckRecoveryAppInstalledAsync(deviceType, deviceUdid, null);
        }

        public void CheckRecoveryAppInstalledAsync(ZALNETRO.Enums.DeviceType deviceType, string deviceUdid, object userState)
        {
            if ((this.onBeginCheckRecoveryAppInstalledDelegate == null))
            {
                this.onBeginCheckRecoveryAppInstalledDelegate = new BeginOperationDelegate(this.OnBeginCheckRecoveryAppInstalled);
            }
            if ((this.onEndCheckRecoveryAppInstalledDelegate == null))
            {
                this.onEndCheckRecoveryAppInstalledDelegate = new EndOperationDelegate(this.OnEndCheckRecoveryAppInstalled);
            }
            if ((this.onCheckRecoveryAppInstalledCompletedDelegate == null))
            {
                this.onCheckRecoveryAppInstalledCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCheckRecoveryAppInstalledCompleted);
            }
            base.InvokeAsync(this.onBeginCheckRecoveryAppInstalledDelegate, new object[] {
                        deviceType,
                        deviceUdid}, this.onEndCheckRecoveryAppInstalledDelegate, this.onCheckRecoveryAppInstalledCompletedDelegate, userState);
        }

        public void RestoreConversations(RecoveryDataServiceReference.ScanDescription scanDescription, long[] conversationIds, long[] messageIds)
        {
            base.Channel.RestoreConversations(scanDescription, conversationIds, messageIds);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRestoreConversations(RecoveryDataServiceReference.ScanDescription scanDescription, long[] conversationIds, long[] messageIds, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginRestoreConversations(scanDescription, conversationIds, messageIds, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndRestoreConversations(System.IAsyncResult result)
        {
            base.Channel.EndRestoreConversations(result);
        }

        private System.IAsyncResult OnBeginRestoreConversations(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            RecoveryDataServiceReference.ScanDescription scanDescription = ((RecoveryDataServiceReference.ScanDescription)(inValues[0]));
            long[] conversationIds = ((long[])(inValues[1]));
            long[] messageIds = ((long[])(inValues[2]));
            return this.BeginRestoreConversations(scanDescription, conversationIds, messageIds, callback, asyncState);
        }

        private object[] OnEndRestoreConversations(System.IAsyncResult result)
        {
            this.EndRestoreConversations(result);
            return null;
        }

        private void OnRestoreConversationsCompleted(object state)
        {
            if ((this.RestoreConversationsCompleted != null))
            {
                System.ServiceModel.ClientBase<IRestoreData>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IRestoreData>.InvokeAsyncCompletedEventArgs)(state));
                this.RestoreConversationsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        public void RestoreConversationsAsync(RecoveryDataServiceReference.ScanDescription scanDescription, long[] conversationIds, long[] messageIds)
        {
            this.RestoreConversationsAsync(scanDescription, conversationIds, messageIds, null);
        }

        public void RestoreConversationsAsync(RecoveryDataServiceReference.ScanDescription scanDescription, long[] conversationIds, long[] messageIds, object userState)
        {
            if ((this.onBeginRestoreConversationsDelegate == null))
            {
                this.onBeginRestoreConversationsDelegate = new BeginOperationDelegate(this.OnBeginRestoreConversations);
            }
            if ((this.onEndRestoreConversationsDelegate == null))
            {
                this.onEndRestoreConversationsDelegate = new EndOperationDelegate(this.OnEndRestoreConversations);
            }
            if ((this.onRestoreConversationsCompletedDelegate == null))
            {
                this.onRestoreConversationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRestoreConversationsCompleted);
            }
            base.InvokeAsync(this.onBeginRestoreConversationsDelegate, new object[] {
                        scanDescription,
                        conversationIds,
                        messageIds}, this.onEndRestoreConversationsDelegate, this.onRestoreConversationsCompletedDelegate, userState);
        }

        public void RestoreWhatsappConversations(RecoveryDataServiceReference.ScanDescription scanDescription, long[] whatsappConversationIds, long[] whatsappMessageIds)
        {
            base.Channel.RestoreWhatsappConversations(scanDescription, whatsappConversationIds, whatsappMessageIds);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRestoreWhatsappConversations(RecoveryDataServiceReference.ScanDescription scanDescription, long[] whatsappConversationIds, long[] whatsappMessageIds, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginRestoreWhatsappConversations(scanDescription, whatsappConversationIds, whatsappMessageIds, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndRestoreWhatsappConversations(System.IAsyncResult result)
        {
            base.Channel.EndRestoreWhatsappConversations(result);
        }

        private System.IAsyncResult OnBeginRestoreWhatsappConversations(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            RecoveryDataServiceReference.ScanDescription scanDescription = ((RecoveryDataServiceReference.ScanDescription)(inValues[0]));
            long[] whatsappConversationIds = ((long[])(inValues[1]));
            long[] whatsappMessageIds = ((long[])(inValues[2]));
            return this.BeginRestoreWhatsappConversations(scanDescription, whatsappConversationIds, whatsappMessageIds, callback, asyncState);
        }

        private object[] OnEndRestoreWhatsappConversations(System.IAsyncResult result)
        {
            this.EndRestoreWhatsappConversations(result);
            return null;
        }

        private void OnRestoreWhatsappConversationsCompleted(object state)
        {
            if ((this.RestoreWhatsappConversationsCompleted != null))
            {
                System.ServiceModel.ClientBase<IRestoreData>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IRestoreData>.InvokeAsyncCompletedEventArgs)(state));
                this.RestoreWhatsappConversationsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        public void RestoreWhatsappConversationsAsync(RecoveryDataServiceReference.ScanDescription scanDescription, long[] whatsappConversationIds, long[] whatsappMessageIds)
        {
            this.RestoreWhatsappConversationsAsync(scanDescription, whatsappConversationIds, whatsappMessageIds, null);
        }

        public void RestoreWhatsappConversationsAsync(RecoveryDataServiceReference.ScanDescription scanDescription, long[] whatsappConversationIds, long[] whatsappMessageIds, object userState)
        {
            if ((this.onBeginRestoreWhatsappConversationsDelegate == null))
            {
                this.onBeginRestoreWhatsappConversationsDelegate = new BeginOperationDelegate(this.OnBeginRestoreWhatsappConversations);
            }
            if ((this.onEndRestoreWhatsappConversationsDelegate == null))
            {
                this.onEndRestoreWhatsappConversationsDelegate = new EndOperationDelegate(this.OnEndRestoreWhatsappConversations);
            }
            if ((this.onRestoreWhatsappConversationsCompletedDelegate == null))
            {
                this.onRestoreWhatsappConversationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRestoreWhatsappConversationsCompleted);
            }
            base.InvokeAsync(this.onBeginRestoreWhatsappConversationsDelegate, new object[] {
                        scanDescription,
                        whatsappConversationIds,
                        whatsappMessageIds}, this.onEndRestoreWhatsappConversationsDelegate, this.onRestoreWhatsappConversationsCompletedDelegate, userState);
        }

        public void RestoreContacts(RecoveryDataServiceReference.ScanDescription scanDescription, long[] contactIds)
        {
            base.Channel.RestoreContacts(scanDescription, contactIds);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRestoreContacts(RecoveryDataServiceReference.ScanDescription scanDescription, long[] contactIds, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginRestoreContacts(scanDescription, contactIds, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndRestoreContacts(System.IAsyncResult result)
        {
            base.Channel.EndRestoreContacts(result);
        }

        private System.IAsyncResult OnBeginRestoreContacts(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            RecoveryDataServiceReference.ScanDescription scanDescription = ((RecoveryDataServiceReference.ScanDescription)(inValues[0]));
            long[] contactIds = ((long[])(inValues[1]));
            return this.BeginRestoreContacts(scanDescription, contactIds, callback, asyncState);
        }

        private object[] OnEndRestoreContacts(System.IAsyncResult result)
        {
            this.EndRestoreContacts(result);
            return null;
        }

        private void OnRestoreContactsCompleted(object state)
        {
            if ((this.RestoreContactsCompleted != null))
            {
                System.ServiceModel.ClientBase<IRestoreData>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IRestoreData>.InvokeAsyncCompletedEventArgs)(state));
                this.RestoreContactsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        public void RestoreContactsAsync(RecoveryDataServiceReference.ScanDescription scanDescription, long[] contactIds)
        {
            this.RestoreContactsAsync(scanDescription, contactIds, null);
        }

        public void RestoreContactsAsync(RecoveryDataServiceReference.ScanDescription scanDescription, long[] contactIds, object userState)
        {
            if ((this.onBeginRestoreContactsDelegate == null))
            {
                this.onBeginRestoreContactsDelegate = new BeginOperationDelegate(this.OnBeginRestoreContacts);
            }
            if ((this.onEndRestoreContactsDelegate == null))
            {
                this.onEndRestoreContactsDelegate = new EndOperationDelegate(this.OnEndRestoreContacts);
            }
            if ((this.onRestoreContactsCompletedDelegate == null))
            {
                this.onRestoreContactsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRestoreContactsCompleted);
            }
            base.InvokeAsync(this.onBeginRestoreContactsDelegate, new object[] {
                        scanDescription,
                        contactIds}, this.onEndRestoreContactsDelegate, this.onRestoreContactsCompletedDelegate, userState);
        }

        public void RestoreEvents(RecoveryDataServiceReference.ScanDescription scanDescription, long[] eventIds)
        {
            base.Channel.RestoreEvents(scanDescription, eventIds);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRestoreEvents(RecoveryDataServiceReference.ScanDescription scanDescription, long[] eventIds, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginRestoreEvents(scanDescription, eventIds, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndRestoreEvents(System.IAsyncResult result)
        {
            base.Channel.EndRestoreEvents(result);
        }

        private System.IAsyncResult OnBeginRestoreEvents(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            RecoveryDataServiceReference.ScanDescription scanDescription = ((RecoveryDataServiceReference.ScanDescription)(inValues[0]));
            long[] eventIds = ((long[])(inValues[1]));
            return this.BeginRestoreEvents(scanDescription, eventIds, callback, asyncState);
        }

        private object[] OnEndRestoreEvents(System.IAsyncResult result)
        {
            this.EndRestoreEvents(result);
            return null;
        }

        private void OnRestoreEventsCompleted(object state)
        {
            if ((this.RestoreEventsCompleted != null))
            {
                System.ServiceModel.ClientBase<IRestoreData>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IRestoreData>.InvokeAsyncCompletedEventArgs)(state));
                this.RestoreEventsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        public void RestoreEventsAsync(RecoveryDataServiceReference.ScanDescription scanDescription, long[] eventIds)
        {
            this.RestoreEventsAsync(scanDescription, eventIds, null);
        }

        public void RestoreEventsAsync(RecoveryDataServiceReference.ScanDescription scanDescription, long[] eventIds, object userState)
        {
            if ((this.onBeginRestoreEventsDelegate == null))
            {
                this.onBeginRestoreEventsDelegate = new BeginOperationDelegate(this.OnBeginRestoreEvents);
            }
            if ((this.onEndRestoreEventsDelegate == null))
            {
                this.onEndRestoreEventsDelegate = new EndOperationDelegate(this.OnEndRestoreEvents);
            }
            if ((this.onRestoreEventsCompletedDelegate == null))
            {
                this.onRestoreEventsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRestoreEventsCompleted);
            }
            base.InvokeAsync(this.onBeginRestoreEventsDelegate, new object[] {
                        scanDescription,
                        eventIds}, this.onEndRestoreEventsDelegate, this.onRestoreEventsCompletedDelegate, userState);
        }

        public void RestoreCalls(RecoveryDataServiceReference.ScanDescription scanDescription, long[] callIds)
        {
            base.Channel.RestoreCalls(scanDescription, callIds);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRestoreCalls(RecoveryDataServiceReference.ScanDescription scanDescription, long[] callIds, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginRestoreCalls(scanDescription, callIds, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndRestoreCalls(System.IAsyncResult result)
        {
            base.Channel.EndRestoreCalls(result);
        }

        private System.IAsyncResult OnBeginRestoreCalls(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            RecoveryDataServiceReference.ScanDescription scanDescription = ((RecoveryDataServiceReference.ScanDescription)(inValues[0]));
            long[] callIds = ((long[])(inValues[1]));
            return this.BeginRestoreCalls(scanDescription, callIds, callback, asyncState);
        }

        private object[] OnEndRestoreCalls(System.IAsyncResult result)
        {
            this.EndRestoreCalls(result);
            return null;
        }

        private void OnRestoreCallsCompleted(object state)
        {
            if ((this.RestoreCallsCompleted != null))
            {
                System.ServiceModel.ClientBase<IRestoreData>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IRestoreData>.InvokeAsyncCompletedEventArgs)(state));
                this.RestoreCallsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        public void RestoreCallsAsync(RecoveryDataServiceReference.ScanDescription scanDescription, long[] callIds)
        {
            this.RestoreCallsAsync(scanDescription, callIds, null);
        }

        public void RestoreCallsAsync(RecoveryDataServiceReference.ScanDescription scanDescription, long[] callIds, object userState)
        {
            if ((this.onBeginRestoreCallsDelegate == null))
            {
                this.onBeginRestoreCallsDelegate = new BeginOperationDelegate(this.OnBeginRestoreCalls);
            }
            if ((this.onEndRestoreCallsDelegate == null))
            {
                this.onEndRestoreCallsDelegate = new EndOperationDelegate(this.OnEndRestoreCalls);
            }
            if ((this.onRestoreCallsCompletedDelegate == null))
            {
                this.onRestoreCallsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRestoreCallsCompleted);
            }
            base.InvokeAsync(this.onBeginRestoreCallsDelegate, new object[] {
                        scanDescription,
                        callIds}, this.onEndRestoreCallsDelegate, this.onRestoreCallsCompletedDelegate, userState);
        }

        public void RestoreNotes(RecoveryDataServiceReference.ScanDescription scanDescription, long[] noteIds)
        {
            base.Channel.RestoreNotes(scanDescription, noteIds);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRestoreNotes(RecoveryDataServiceReference.ScanDescription scanDescription, long[] noteIds, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginRestoreNotes(scanDescription, noteIds, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndRestoreNotes(System.IAsyncResult result)
        {
            base.Channel.EndRestoreNotes(result);
        }

        private System.IAsyncResult OnBeginRestoreNotes(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            RecoveryDataServiceReference.ScanDescription scanDescription = ((RecoveryDataServiceReference.ScanDescription)(inValues[0]));
            long[] noteIds = ((long[])(inValues[1]));
            return this.BeginRestoreNotes(scanDescription, noteIds, callback, asyncState);
        }

        private object[] OnEndRestoreNotes(System.IAsyncResult result)
        {
            this.EndRestoreNotes(result);
            return null;
        }

        private void OnRestoreNotesCompleted(object state)
        {
            if ((this.RestoreNotesCompleted != null))
            {
                System.ServiceModel.ClientBase<IRestoreData>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IRestoreData>.InvokeAsyncCompletedEventArgs)(state));
                this.RestoreNotesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        public void RestoreNotesAsync(RecoveryDataServiceReference.ScanDescription scanDescription, long[] noteIds)
        {
            this.RestoreNotesAsync(scanDescription, noteIds, null);
        }

        public void RestoreNotesAsync(RecoveryDataServiceReference.ScanDescription scanDescription, long[] noteIds, object userState)
        {
            if ((this.onBeginRestoreNotesDelegate == null))
            {
                this.onBeginRestoreNotesDelegate = new BeginOperationDelegate(this.OnBeginRestoreNotes);
            }
            if ((this.onEndRestoreNotesDelegate == null))
            {
                this.onEndRestoreNotesDelegate = new EndOperationDelegate(this.OnEndRestoreNotes);
            }
            if ((this.onRestoreNotesCompletedDelegate == null))
            {
                this.onRestoreNotesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRestoreNotesCompleted);
            }
            base.InvokeAsync(this.onBeginRestoreNotesDelegate, new object[] {
                        scanDescription,
                        noteIds}, this.onEndRestoreNotesDelegate, this.onRestoreNotesCompletedDelegate, userState);
        }
    }
}
