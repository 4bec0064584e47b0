namespace ZALNETRO.WcfClient.RecoveryDataServiceReference {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="RecoveryDataServiceReference.ILicensing")]
    public interface ILicensing {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicensing/CheckLicense", ReplyAction="http://tempuri.org/ILicensing/CheckLicenseResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ZALNETRO.WcfClient.RecoveryDataServiceReference.NoInternet), Action="http://tempuri.org/ILicensing/CheckLicenseNoInternetFault", Name="NoInternet", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Excep" +
            "tions")]
        [System.ServiceModel.FaultContractAttribute(typeof(ZALNETRO.WcfClient.RecoveryDataServiceReference.LicenseError), Action="http://tempuri.org/ILicensing/CheckLicenseLicenseErrorFault", Name="LicenseError", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Excep" +
            "tions")]
        ZALNETRO.WcfClient.RecoveryDataServiceReference.LicenseData CheckLicense();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILicensing/CheckLicense", ReplyAction="http://tempuri.org/ILicensing/CheckLicenseResponse")]
        System.IAsyncResult BeginCheckLicense(System.AsyncCallback callback, object asyncState);
        
        ZALNETRO.WcfClient.RecoveryDataServiceReference.LicenseData EndCheckLicense(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicensing/IsLicenseExpired", ReplyAction="http://tempuri.org/ILicensing/IsLicenseExpiredResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ZALNETRO.WcfClient.RecoveryDataServiceReference.NoInternet), Action="http://tempuri.org/ILicensing/IsLicenseExpiredNoInternetFault", Name="NoInternet", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Excep" +
            "tions")]
        [System.ServiceModel.FaultContractAttribute(typeof(ZALNETRO.WcfClient.RecoveryDataServiceReference.LicenseError), Action="http://tempuri.org/ILicensing/IsLicenseExpiredLicenseErrorFault", Name="LicenseError", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Excep" +
            "tions")]
        bool IsLicenseExpired();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILicensing/IsLicenseExpired", ReplyAction="http://tempuri.org/ILicensing/IsLicenseExpiredResponse")]
        System.IAsyncResult BeginIsLicenseExpired(System.AsyncCallback callback, object asyncState);
        
        bool EndIsLicenseExpired(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicensing/GetSlotAvailableNumber", ReplyAction="http://tempuri.org/ILicensing/GetSlotAvailableNumberResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ZALNETRO.WcfClient.RecoveryDataServiceReference.NoInternet), Action="http://tempuri.org/ILicensing/GetSlotAvailableNumberNoInternetFault", Name="NoInternet", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Excep" +
            "tions")]
        [System.ServiceModel.FaultContractAttribute(typeof(ZALNETRO.WcfClient.RecoveryDataServiceReference.LicenseError), Action="http://tempuri.org/ILicensing/GetSlotAvailableNumberLicenseErrorFault", Name="LicenseError", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Excep" +
            "tions")]
        int? GetSlotAvailableNumber();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILicensing/GetSlotAvailableNumber", ReplyAction="http://tempuri.org/ILicensing/GetSlotAvailableNumberResponse")]
        System.IAsyncResult BeginGetSlotAvailableNumber(System.AsyncCallback callback, object asyncState);
        
        int? EndGetSlotAvailableNumber(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicensing/Activate", ReplyAction="http://tempuri.org/ILicensing/ActivateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ZALNETRO.WcfClient.RecoveryDataServiceReference.NoInternet), Action="http://tempuri.org/ILicensing/ActivateNoInternetFault", Name="NoInternet", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Excep" +
            "tions")]
        [System.ServiceModel.FaultContractAttribute(typeof(ZALNETRO.WcfClient.RecoveryDataServiceReference.LicenseError), Action="http://tempuri.org/ILicensing/ActivateLicenseErrorFault", Name="LicenseError", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Excep" +
            "tions")]
        ZALNETRO.WcfClient.RecoveryDataServiceReference.LicenseData Activate(string activationCode);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILicensing/Activate", ReplyAction="http://tempuri.org/ILicensing/ActivateResponse")]
        System.IAsyncResult BeginActivate(string activationCode, System.AsyncCallback callback, object asyncState);
        
        ZALNETRO.WcfClient.RecoveryDataServiceReference.LicenseData EndActivate(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicensing/ClearLicenseInfo", ReplyAction="http://tempuri.org/ILicensing/ClearLicenseInfoResponse")]
        void ClearLicenseInfo();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILicensing/ClearLicenseInfo", ReplyAction="http://tempuri.org/ILicensing/ClearLicenseInfoResponse")]
        System.IAsyncResult BeginClearLicenseInfo(System.AsyncCallback callback, object asyncState);
        
        void EndClearLicenseInfo(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicensing/RegisterDevice", ReplyAction="http://tempuri.org/ILicensing/RegisterDeviceResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ZALNETRO.WcfClient.RecoveryDataServiceReference.NoInternet), Action="http://tempuri.org/ILicensing/RegisterDeviceNoInternetFault", Name="NoInternet", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Excep" +
            "tions")]
        [System.ServiceModel.FaultContractAttribute(typeof(ZALNETRO.WcfClient.RecoveryDataServiceReference.LicenseError), Action="http://tempuri.org/ILicensing/RegisterDeviceLicenseErrorFault", Name="LicenseError", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Excep" +
            "tions")]
        bool RegisterDevice(string serialnumber);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILicensing/RegisterDevice", ReplyAction="http://tempuri.org/ILicensing/RegisterDeviceResponse")]
        System.IAsyncResult BeginRegisterDevice(string serialnumber, System.AsyncCallback callback, object asyncState);
        
        bool EndRegisterDevice(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILicensing/IsDeviceRegistered", ReplyAction="http://tempuri.org/ILicensing/IsDeviceRegisteredResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ZALNETRO.WcfClient.RecoveryDataServiceReference.NoInternet), Action="http://tempuri.org/ILicensing/IsDeviceRegisteredNoInternetFault", Name="NoInternet", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Excep" +
            "tions")]
        [System.ServiceModel.FaultContractAttribute(typeof(ZALNETRO.WcfClient.RecoveryDataServiceReference.LicenseError), Action="http://tempuri.org/ILicensing/IsDeviceRegisteredLicenseErrorFault", Name="LicenseError", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Excep" +
            "tions")]
        bool IsDeviceRegistered(string serialnumber);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILicensing/IsDeviceRegistered", ReplyAction="http://tempuri.org/ILicensing/IsDeviceRegisteredResponse")]
        System.IAsyncResult BeginIsDeviceRegistered(string serialnumber, System.AsyncCallback callback, object asyncState);
        
        bool EndIsDeviceRegistered(System.IAsyncResult result);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="RecoveryDataServiceReference.IRecoveryData")]
    public interface IRecoveryData {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRecoveryData/GetConversations", ReplyAction="http://tempuri.org/IRecoveryData/GetConversationsResponse")]
        ZALNETRO.WcfClient.RecoveryDataServiceReference.Conversation[] GetConversations(ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription scanDescription);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IRecoveryData/GetConversations", ReplyAction="http://tempuri.org/IRecoveryData/GetConversationsResponse")]
        System.IAsyncResult BeginGetConversations(ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription scanDescription, System.AsyncCallback callback, object asyncState);
        
        ZALNETRO.WcfClient.RecoveryDataServiceReference.Conversation[] EndGetConversations(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRecoveryData/GetWhatsappConversations", ReplyAction="http://tempuri.org/IRecoveryData/GetWhatsappConversationsResponse")]
        ZALNETRO.WcfClient.RecoveryDataServiceReference.WhatsappConversation[] GetWhatsappConversations(ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription scanDescription);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IRecoveryData/GetWhatsappConversations", ReplyAction="http://tempuri.org/IRecoveryData/GetWhatsappConversationsResponse")]
        System.IAsyncResult BeginGetWhatsappConversations(ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription scanDescription, System.AsyncCallback callback, object asyncState);
        
        ZALNETRO.WcfClient.RecoveryDataServiceReference.WhatsappConversation[] EndGetWhatsappConversations(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRecoveryData/GetMessages", ReplyAction="http://tempuri.org/IRecoveryData/GetMessagesResponse")]
        ZALNETRO.WcfClient.RecoveryDataServiceReference.Message[] GetMessages(ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription scanDescription, long conversationId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IRecoveryData/GetMessages", ReplyAction="http://tempuri.org/IRecoveryData/GetMessagesResponse")]
        System.IAsyncResult BeginGetMessages(ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription scanDescription, long conversationId, System.AsyncCallback callback, object asyncState);
        
        ZALNETRO.WcfClient.RecoveryDataServiceReference.Message[] EndGetMessages(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRecoveryData/GetMessagesCount", ReplyAction="http://tempuri.org/IRecoveryData/GetMessagesCountResponse")]
        int GetMessagesCount(ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription scanDescription, long conversationId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IRecoveryData/GetMessagesCount", ReplyAction="http://tempuri.org/IRecoveryData/GetMessagesCountResponse")]
        System.IAsyncResult BeginGetMessagesCount(ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription scanDescription, long conversationId, System.AsyncCallback callback, object asyncState);
        
        int EndGetMessagesCount(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRecoveryData/GetWhatsappMessages", ReplyAction="http://tempuri.org/IRecoveryData/GetWhatsappMessagesResponse")]
        ZALNETRO.WcfClient.RecoveryDataServiceReference.WhatsappMessage[] GetWhatsappMessages(ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription scanDescription, long conversationId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IRecoveryData/GetWhatsappMessages", ReplyAction="http://tempuri.org/IRecoveryData/GetWhatsappMessagesResponse")]
        System.IAsyncResult BeginGetWhatsappMessages(ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription scanDescription, long conversationId, System.AsyncCallback callback, object asyncState);
        
        ZALNETRO.WcfClient.RecoveryDataServiceReference.WhatsappMessage[] EndGetWhatsappMessages(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRecoveryData/GetWhatsappMessagesCount", ReplyAction="http://tempuri.org/IRecoveryData/GetWhatsappMessagesCountResponse")]
        int GetWhatsappMessagesCount(ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription scanDescription, long conversationId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IRecoveryData/GetWhatsappMessagesCount", ReplyAction="http://tempuri.org/IRecoveryData/GetWhatsappMessagesCountResponse")]
        System.IAsyncResult BeginGetWhatsappMessagesCount(ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription scanDescription, long conversationId, System.AsyncCallback callback, object asyncState);
        
        int EndGetWhatsappMessagesCount(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRecoveryData/GetContacts", ReplyAction="http://tempuri.org/IRecoveryData/GetContactsResponse")]
        ZALNETRO.WcfClient.RecoveryDataServiceReference.Contact[] GetContacts(ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription scanDescription);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IRecoveryData/GetContacts", ReplyAction="http://tempuri.org/IRecoveryData/GetContactsResponse")]
        System.IAsyncResult BeginGetContacts(ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription scanDescription, System.AsyncCallback callback, object asyncState);
        
        ZALNETRO.WcfClient.RecoveryDataServiceReference.Contact[] EndGetContacts(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRecoveryData/GetEvents", ReplyAction="http://tempuri.org/IRecoveryData/GetEventsResponse")]
        ZALNETRO.WcfClient.RecoveryDataServiceReference.Event[] GetEvents(ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription scanDescription);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IRecoveryData/GetEvents", ReplyAction="http://tempuri.org/IRecoveryData/GetEventsResponse")]
        System.IAsyncResult BeginGetEvents(ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription scanDescription, System.AsyncCallback callback, object asyncState);
        
        ZALNETRO.WcfClient.RecoveryDataServiceReference.Event[] EndGetEvents(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRecoveryData/GetPhotos", ReplyAction="http://tempuri.org/IRecoveryData/GetPhotosResponse")]
        ZALNETRO.WcfClient.RecoveryDataServiceReference.Photo[] GetPhotos(ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription scanDescription);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IRecoveryData/GetPhotos", ReplyAction="http://tempuri.org/IRecoveryData/GetPhotosResponse")]
        System.IAsyncResult BeginGetPhotos(ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription scanDescription, System.AsyncCallback callback, object asyncState);
        
        ZALNETRO.WcfClient.RecoveryDataServiceReference.Photo[] EndGetPhotos(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRecoveryData/GetVideos", ReplyAction="http://tempuri.org/IRecoveryData/GetVideosResponse")]
        ZALNETRO.WcfClient.RecoveryDataServiceReference.Video[] GetVideos(ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription scanDescription);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IRecoveryData/GetVideos", ReplyAction="http://tempuri.org/IRecoveryData/GetVideosResponse")]
        System.IAsyncResult BeginGetVideos(ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription scanDescription, System.AsyncCallback callback, object asyncState);
        
        ZALNETRO.WcfClient.RecoveryDataServiceReference.Video[] EndGetVideos(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRecoveryData/GetCalls", ReplyAction="http://tempuri.org/IRecoveryData/GetCallsResponse")]
        ZALNETRO.WcfClient.RecoveryDataServiceReference.Call[] GetCalls(ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription scanDescription);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IRecoveryData/GetCalls", ReplyAction="http://tempuri.org/IRecoveryData/GetCallsResponse")]
        System.IAsyncResult BeginGetCalls(ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription scanDescription, System.AsyncCallback callback, object asyncState);
        
        ZALNETRO.WcfClient.RecoveryDataServiceReference.Call[] EndGetCalls(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRecoveryData/GetNotes", ReplyAction="http://tempuri.org/IRecoveryData/GetNotesResponse")]
        ZALNETRO.WcfClient.RecoveryDataServiceReference.Note[] GetNotes(ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription scanDescription);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IRecoveryData/GetNotes", ReplyAction="http://tempuri.org/IRecoveryData/GetNotesResponse")]
        System.IAsyncResult BeginGetNotes(ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription scanDescription, System.AsyncCallback callback, object asyncState);
        
        ZALNETRO.WcfClient.RecoveryDataServiceReference.Note[] EndGetNotes(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRecoveryData/GetInternet", ReplyAction="http://tempuri.org/IRecoveryData/GetInternetResponse")]
        ZALNETRO.WcfClient.RecoveryDataServiceReference.BrowserHistoryEntry[] GetInternet(ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription scanDescription);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IRecoveryData/GetInternet", ReplyAction="http://tempuri.org/IRecoveryData/GetInternetResponse")]
        System.IAsyncResult BeginGetInternet(ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription scanDescription, System.AsyncCallback callback, object asyncState);
        
        ZALNETRO.WcfClient.RecoveryDataServiceReference.BrowserHistoryEntry[] EndGetInternet(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRecoveryData/GetFiles", ReplyAction="http://tempuri.org/IRecoveryData/GetFilesResponse")]
        ZALNETRO.WcfClient.RecoveryDataServiceReference.File[] GetFiles(ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription scanDescription, ZALNETRO.Enums.ContentType fileType);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IRecoveryData/GetFiles", ReplyAction="http://tempuri.org/IRecoveryData/GetFilesResponse")]
        System.IAsyncResult BeginGetFiles(ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription scanDescription, ZALNETRO.Enums.ContentType fileType, System.AsyncCallback callback, object asyncState);
        
        ZALNETRO.WcfClient.RecoveryDataServiceReference.File[] EndGetFiles(System.IAsyncResult result);
    }
}
