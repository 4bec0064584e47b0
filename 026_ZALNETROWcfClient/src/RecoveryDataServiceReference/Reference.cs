namespace ZALNETRO.WcfClient.RecoveryDataServiceReference {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="RecoveryDataServiceReference.IConsoleUiConfiguration")]
    public interface IConsoleUiConfiguration {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConsoleUiConfiguration/LoadConfiguration", ReplyAction="http://tempuri.org/IConsoleUiConfiguration/LoadConfigurationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ZALNETRO.WcfClient.RecoveryDataServiceReference.NoInternet), Action="http://tempuri.org/IConsoleUiConfiguration/LoadConfigurationNoInternetFault", Name="NoInternet", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions" +
            "")]
        void LoadConfiguration(string cultureName);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IConsoleUiConfiguration/LoadConfiguration", ReplyAction="http://tempuri.org/IConsoleUiConfiguration/LoadConfigurationResponse")]
        System.IAsyncResult BeginLoadConfiguration(string cultureName, System.AsyncCallback callback, object asyncState);
        
        void EndLoadConfiguration(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConsoleUiConfiguration/GetDefinitionsUpdateDate", ReplyAction="http://tempuri.org/IConsoleUiConfiguration/GetDefinitionsUpdateDateResponse")]
        ZALNETRO.WcfClient.RecoveryDataServiceReference.RecoverySignaturesVersionInfo GetDefinitionsUpdateDate();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IConsoleUiConfiguration/GetDefinitionsUpdateDate", ReplyAction="http://tempuri.org/IConsoleUiConfiguration/GetDefinitionsUpdateDateResponse")]
        System.IAsyncResult BeginGetDefinitionsUpdateDate(System.AsyncCallback callback, object asyncState);
        
        ZALNETRO.WcfClient.RecoveryDataServiceReference.RecoverySignaturesVersionInfo EndGetDefinitionsUpdateDate(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConsoleUiConfiguration/GetHomeLinks", ReplyAction="http://tempuri.org/IConsoleUiConfiguration/GetHomeLinksResponse")]
        ZALNETRO.WcfClient.RecoveryDataServiceReference.HomeLink[] GetHomeLinks();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IConsoleUiConfiguration/GetHomeLinks", ReplyAction="http://tempuri.org/IConsoleUiConfiguration/GetHomeLinksResponse")]
        System.IAsyncResult BeginGetHomeLinks(System.AsyncCallback callback, object asyncState);
        
        ZALNETRO.WcfClient.RecoveryDataServiceReference.HomeLink[] EndGetHomeLinks(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConsoleUiConfiguration/GetSupportLinks", ReplyAction="http://tempuri.org/IConsoleUiConfiguration/GetSupportLinksResponse")]
        ZALNETRO.WcfClient.RecoveryDataServiceReference.SupportLink[] GetSupportLinks();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IConsoleUiConfiguration/GetSupportLinks", ReplyAction="http://tempuri.org/IConsoleUiConfiguration/GetSupportLinksResponse")]
        System.IAsyncResult BeginGetSupportLinks(System.AsyncCallback callback, object asyncState);
        
        ZALNETRO.WcfClient.RecoveryDataServiceReference.SupportLink[] EndGetSupportLinks(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConsoleUiConfiguration/GetSupportFaqs", ReplyAction="http://tempuri.org/IConsoleUiConfiguration/GetSupportFaqsResponse")]
        ZALNETRO.WcfClient.RecoveryDataServiceReference.SupportFaq[] GetSupportFaqs();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IConsoleUiConfiguration/GetSupportFaqs", ReplyAction="http://tempuri.org/IConsoleUiConfiguration/GetSupportFaqsResponse")]
        System.IAsyncResult BeginGetSupportFaqs(System.AsyncCallback callback, object asyncState);
        
        ZALNETRO.WcfClient.RecoveryDataServiceReference.SupportFaq[] EndGetSupportFaqs(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConsoleUiConfiguration/GetStoreLinks", ReplyAction="http://tempuri.org/IConsoleUiConfiguration/GetStoreLinksResponse")]
        ZALNETRO.WcfClient.RecoveryDataServiceReference.StoreLink[] GetStoreLinks();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IConsoleUiConfiguration/GetStoreLinks", ReplyAction="http://tempuri.org/IConsoleUiConfiguration/GetStoreLinksResponse")]
        System.IAsyncResult BeginGetStoreLinks(System.AsyncCallback callback, object asyncState);
        
        ZALNETRO.WcfClient.RecoveryDataServiceReference.StoreLink[] EndGetStoreLinks(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConsoleUiConfiguration/GetStorePurchaseOptions", ReplyAction="http://tempuri.org/IConsoleUiConfiguration/GetStorePurchaseOptionsResponse")]
        ZALNETRO.WcfClient.RecoveryDataServiceReference.StorePurchaseOption[] GetStorePurchaseOptions();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IConsoleUiConfiguration/GetStorePurchaseOptions", ReplyAction="http://tempuri.org/IConsoleUiConfiguration/GetStorePurchaseOptionsResponse")]
        System.IAsyncResult BeginGetStorePurchaseOptions(System.AsyncCallback callback, object asyncState);
        
        ZALNETRO.WcfClient.RecoveryDataServiceReference.StorePurchaseOption[] EndGetStorePurchaseOptions(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConsoleUiConfiguration/GetSettingLinks", ReplyAction="http://tempuri.org/IConsoleUiConfiguration/GetSettingLinksResponse")]
        ZALNETRO.WcfClient.RecoveryDataServiceReference.SettingLink[] GetSettingLinks();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IConsoleUiConfiguration/GetSettingLinks", ReplyAction="http://tempuri.org/IConsoleUiConfiguration/GetSettingLinksResponse")]
        System.IAsyncResult BeginGetSettingLinks(System.AsyncCallback callback, object asyncState);
        
        ZALNETRO.WcfClient.RecoveryDataServiceReference.SettingLink[] EndGetSettingLinks(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConsoleUiConfiguration/GetCompatibleOses", ReplyAction="http://tempuri.org/IConsoleUiConfiguration/GetCompatibleOsesResponse")]
        ZALNETRO.WcfClient.RecoveryDataServiceReference.Os[] GetCompatibleOses();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IConsoleUiConfiguration/GetCompatibleOses", ReplyAction="http://tempuri.org/IConsoleUiConfiguration/GetCompatibleOsesResponse")]
        System.IAsyncResult BeginGetCompatibleOses(System.AsyncCallback callback, object asyncState);
        
        ZALNETRO.WcfClient.RecoveryDataServiceReference.Os[] EndGetCompatibleOses(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConsoleUiConfiguration/GetEssentialLinks", ReplyAction="http://tempuri.org/IConsoleUiConfiguration/GetEssentialLinksResponse")]
        ZALNETRO.WcfClient.RecoveryDataServiceReference.EssentialsLinks GetEssentialLinks();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IConsoleUiConfiguration/GetEssentialLinks", ReplyAction="http://tempuri.org/IConsoleUiConfiguration/GetEssentialLinksResponse")]
        System.IAsyncResult BeginGetEssentialLinks(System.AsyncCallback callback, object asyncState);
        
        ZALNETRO.WcfClient.RecoveryDataServiceReference.EssentialsLinks EndGetEssentialLinks(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConsoleUiConfiguration/CheckForUpdatedVersion", ReplyAction="http://tempuri.org/IConsoleUiConfiguration/CheckForUpdatedVersionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ZALNETRO.WcfClient.RecoveryDataServiceReference.NoInternet), Action="http://tempuri.org/IConsoleUiConfiguration/CheckForUpdatedVersionNoInternetFault" +
            "", Name="NoInternet", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions")]
        ZALNETRO.WcfClient.RecoveryDataServiceReference.VersionInfo CheckForUpdatedVersion();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IConsoleUiConfiguration/CheckForUpdatedVersion", ReplyAction="http://tempuri.org/IConsoleUiConfiguration/CheckForUpdatedVersionResponse")]
        System.IAsyncResult BeginCheckForUpdatedVersion(System.AsyncCallback callback, object asyncState);
        
        ZALNETRO.WcfClient.RecoveryDataServiceReference.VersionInfo EndCheckForUpdatedVersion(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConsoleUiConfiguration/CheckForCompatibilityDbUpdate", ReplyAction="http://tempuri.org/IConsoleUiConfiguration/CheckForCompatibilityDbUpdateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ZALNETRO.WcfClient.RecoveryDataServiceReference.NoInternet), Action="http://tempuri.org/IConsoleUiConfiguration/CheckForCompatibilityDbUpdateNoInternetF" +
            "ault", Name="NoInternet", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions")]
        ZALNETRO.WcfClient.RecoveryDataServiceReference.CompatibilityDbVersionInfo CheckForCompatibilityDbUpdate();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IConsoleUiConfiguration/CheckForCompatibilityDbUpdate", ReplyAction="http://tempuri.org/IConsoleUiConfiguration/CheckForCompatibilityDbUpdateResponse")]
        System.IAsyncResult BeginCheckForCompatibilityDbUpdate(System.AsyncCallback callback, object asyncState);
        
        ZALNETRO.WcfClient.RecoveryDataServiceReference.CompatibilityDbVersionInfo EndCheckForCompatibilityDbUpdate(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConsoleUiConfiguration/DownloadCompatibilityDb", ReplyAction="http://tempuri.org/IConsoleUiConfiguration/DownloadCompatibilityDbResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ZALNETRO.WcfClient.RecoveryDataServiceReference.NoInternet), Action="http://tempuri.org/IConsoleUiConfiguration/DownloadCompatibilityDbNoInternetFaul" +
            "t", Name="NoInternet", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions")]
        void DownloadCompatibilityDb(System.Uri compatibilityDbFileUrl);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IConsoleUiConfiguration/DownloadCompatibilityDb", ReplyAction="http://tempuri.org/IConsoleUiConfiguration/DownloadCompatibilityDbResponse")]
        System.IAsyncResult BeginDownloadCompatibilityDb(System.Uri compatibilityDbFileUrl, System.AsyncCallback callback, object asyncState);
        
        void EndDownloadCompatibilityDb(System.IAsyncResult result);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="RecoveryDataServiceReference.IDiskScan")]
    public interface IDiskScan {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDiskScan/GetDrives", ReplyAction="http://tempuri.org/IDiskScan/GetDrivesResponse")]
        ZALNETRO.WcfClient.RecoveryDataServiceReference.DiskInfo[] GetDrives();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IDiskScan/GetDrives", ReplyAction="http://tempuri.org/IDiskScan/GetDrivesResponse")]
        System.IAsyncResult BeginGetDrives(System.AsyncCallback callback, object asyncState);
        
        ZALNETRO.WcfClient.RecoveryDataServiceReference.DiskInfo[] EndGetDrives(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDiskScan/GetSupportedExtensions", ReplyAction="http://tempuri.org/IDiskScan/GetSupportedExtensionsResponse")]
        System.Collections.Generic.KeyValuePair<ZALNETRO.Enums.ContentType, ZALNETRO.WcfClient.RecoveryDataServiceReference.FileExtension[]>[] GetSupportedExtensions();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IDiskScan/GetSupportedExtensions", ReplyAction="http://tempuri.org/IDiskScan/GetSupportedExtensionsResponse")]
        System.IAsyncResult BeginGetSupportedExtensions(System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.KeyValuePair<ZALNETRO.Enums.ContentType, ZALNETRO.WcfClient.RecoveryDataServiceReference.FileExtension[]>[] EndGetSupportedExtensions(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDiskScan/StartDriveScan", ReplyAction="http://tempuri.org/IDiskScan/StartDriveScanResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ZALNETRO.WcfClient.RecoveryDataServiceReference.RecoveryError), Action="http://tempuri.org/IDiskScan/StartDriveScanRecoveryErrorFault", Name="RecoveryError", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions" +
            "")]
        void StartDriveScan(ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription scanDescription, ZALNETRO.WcfClient.RecoveryDataServiceReference.FileExtension[] typesToRecover);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IDiskScan/StartDriveScan", ReplyAction="http://tempuri.org/IDiskScan/StartDriveScanResponse")]
        System.IAsyncResult BeginStartDriveScan(ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription scanDescription, ZALNETRO.WcfClient.RecoveryDataServiceReference.FileExtension[] typesToRecover, System.AsyncCallback callback, object asyncState);
        
        void EndStartDriveScan(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDiskScan/StopDriveScan", ReplyAction="http://tempuri.org/IDiskScan/StopDriveScanResponse")]
        void StopDriveScan();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IDiskScan/StopDriveScan", ReplyAction="http://tempuri.org/IDiskScan/StopDriveScanResponse")]
        System.IAsyncResult BeginStopDriveScan(System.AsyncCallback callback, object asyncState);
        
        void EndStopDriveScan(System.IAsyncResult result);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="RecoveryDataServiceReference.IExportData", CallbackContract=typeof(ZALNETRO.WcfClient.RecoveryDataServiceReference.IExportDataCallback))]
    public interface IExportData {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExportData/ExportConversations", ReplyAction="http://tempuri.org/IExportData/ExportConversationsResponse")]
        void ExportConversations(ZALNETRO.WcfClient.RecoveryDataServiceReference.ExportWithAdditionalDataRequest request, string operationGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IExportData/ExportConversations", ReplyAction="http://tempuri.org/IExportData/ExportConversationsResponse")]
        System.IAsyncResult BeginExportConversations(ZALNETRO.WcfClient.RecoveryDataServiceReference.ExportWithAdditionalDataRequest request, string operationGuid, System.AsyncCallback callback, object asyncState);
        
        void EndExportConversations(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExportData/ExportWhatsappConversations", ReplyAction="http://tempuri.org/IExportData/ExportWhatsappConversationsResponse")]
        void ExportWhatsappConversations(ZALNETRO.WcfClient.RecoveryDataServiceReference.ExportWithAdditionalDataRequest request, string operationGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IExportData/ExportWhatsappConversations", ReplyAction="http://tempuri.org/IExportData/ExportWhatsappConversationsResponse")]
        System.IAsyncResult BeginExportWhatsappConversations(ZALNETRO.WcfClient.RecoveryDataServiceReference.ExportWithAdditionalDataRequest request, string operationGuid, System.AsyncCallback callback, object asyncState);
        
        void EndExportWhatsappConversations(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExportData/ExportBrowserHistoryEntries", ReplyAction="http://tempuri.org/IExportData/ExportBrowserHistoryEntriesResponse")]
        void ExportBrowserHistoryEntries(ZALNETRO.WcfClient.RecoveryDataServiceReference.ExportDataRequest request, string operationGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IExportData/ExportBrowserHistoryEntries", ReplyAction="http://tempuri.org/IExportData/ExportBrowserHistoryEntriesResponse")]
        System.IAsyncResult BeginExportBrowserHistoryEntries(ZALNETRO.WcfClient.RecoveryDataServiceReference.ExportDataRequest request, string operationGuid, System.AsyncCallback callback, object asyncState);
        
        void EndExportBrowserHistoryEntries(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExportData/ExportContacts", ReplyAction="http://tempuri.org/IExportData/ExportContactsResponse")]
        void ExportContacts(ZALNETRO.WcfClient.RecoveryDataServiceReference.ExportDataRequest request, string operationGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IExportData/ExportContacts", ReplyAction="http://tempuri.org/IExportData/ExportContactsResponse")]
        System.IAsyncResult BeginExportContacts(ZALNETRO.WcfClient.RecoveryDataServiceReference.ExportDataRequest request, string operationGuid, System.AsyncCallback callback, object asyncState);
        
        void EndExportContacts(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExportData/ExportEvents", ReplyAction="http://tempuri.org/IExportData/ExportEventsResponse")]
        void ExportEvents(ZALNETRO.WcfClient.RecoveryDataServiceReference.ExportDataRequest request, string operationGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IExportData/ExportEvents", ReplyAction="http://tempuri.org/IExportData/ExportEventsResponse")]
        System.IAsyncResult BeginExportEvents(ZALNETRO.WcfClient.RecoveryDataServiceReference.ExportDataRequest request, string operationGuid, System.AsyncCallback callback, object asyncState);
        
        void EndExportEvents(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExportData/ExportCalls", ReplyAction="http://tempuri.org/IExportData/ExportCallsResponse")]
        void ExportCalls(ZALNETRO.WcfClient.RecoveryDataServiceReference.ExportDataRequest request, string operationGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IExportData/ExportCalls", ReplyAction="http://tempuri.org/IExportData/ExportCallsResponse")]
        System.IAsyncResult BeginExportCalls(ZALNETRO.WcfClient.RecoveryDataServiceReference.ExportDataRequest request, string operationGuid, System.AsyncCallback callback, object asyncState);
        
        void EndExportCalls(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExportData/ExportNotes", ReplyAction="http://tempuri.org/IExportData/ExportNotesResponse")]
        void ExportNotes(ZALNETRO.WcfClient.RecoveryDataServiceReference.ExportDataRequest request, string operationGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IExportData/ExportNotes", ReplyAction="http://tempuri.org/IExportData/ExportNotesResponse")]
        System.IAsyncResult BeginExportNotes(ZALNETRO.WcfClient.RecoveryDataServiceReference.ExportDataRequest request, string operationGuid, System.AsyncCallback callback, object asyncState);
        
        void EndExportNotes(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExportData/ExportPhotos", ReplyAction="http://tempuri.org/IExportData/ExportPhotosResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ZALNETRO.WcfClient.RecoveryDataServiceReference.ExportException), Action="http://tempuri.org/IExportData/ExportPhotosExportExceptionFault", Name="ExportException", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions" +
            "")]
        void ExportPhotos(ZALNETRO.WcfClient.RecoveryDataServiceReference.ExportDataRequest request, string operationGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IExportData/ExportPhotos", ReplyAction="http://tempuri.org/IExportData/ExportPhotosResponse")]
        System.IAsyncResult BeginExportPhotos(ZALNETRO.WcfClient.RecoveryDataServiceReference.ExportDataRequest request, string operationGuid, System.AsyncCallback callback, object asyncState);
        
        void EndExportPhotos(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExportData/ExportVideos", ReplyAction="http://tempuri.org/IExportData/ExportVideosResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ZALNETRO.WcfClient.RecoveryDataServiceReference.ExportException), Action="http://tempuri.org/IExportData/ExportVideosExportExceptionFault", Name="ExportException", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions" +
            "")]
        void ExportVideos(ZALNETRO.WcfClient.RecoveryDataServiceReference.ExportDataRequest request, string operationGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IExportData/ExportVideos", ReplyAction="http://tempuri.org/IExportData/ExportVideosResponse")]
        System.IAsyncResult BeginExportVideos(ZALNETRO.WcfClient.RecoveryDataServiceReference.ExportDataRequest request, string operationGuid, System.AsyncCallback callback, object asyncState);
        
        void EndExportVideos(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExportData/ExportDataToPdf", ReplyAction="http://tempuri.org/IExportData/ExportDataToPdfResponse")]
        void ExportDataToPdf(ZALNETRO.WcfClient.RecoveryDataServiceReference.ExportToPdfRequest request, string operationGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IExportData/ExportDataToPdf", ReplyAction="http://tempuri.org/IExportData/ExportDataToPdfResponse")]
        System.IAsyncResult BeginExportDataToPdf(ZALNETRO.WcfClient.RecoveryDataServiceReference.ExportToPdfRequest request, string operationGuid, System.AsyncCallback callback, object asyncState);
        
        void EndExportDataToPdf(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExportData/ExportDataFromSDCard", ReplyAction="http://tempuri.org/IExportData/ExportDataFromSDCardResponse")]
        void ExportDataFromSDCard(ZALNETRO.WcfClient.RecoveryDataServiceReference.ExportDataFromSDCardRequest request, string operationGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IExportData/ExportDataFromSDCard", ReplyAction="http://tempuri.org/IExportData/ExportDataFromSDCardResponse")]
        System.IAsyncResult BeginExportDataFromSDCard(ZALNETRO.WcfClient.RecoveryDataServiceReference.ExportDataFromSDCardRequest request, string operationGuid, System.AsyncCallback callback, object asyncState);
        
        void EndExportDataFromSDCard(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IExportData/CancelExportDataOperation")]
        void CancelExportDataOperation(string operationGuid);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, AsyncPattern=true, Action="http://tempuri.org/IExportData/CancelExportDataOperation")]
        System.IAsyncResult BeginCancelExportDataOperation(string operationGuid, System.AsyncCallback callback, object asyncState);
        
        void EndCancelExportDataOperation(System.IAsyncResult result);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IExportDataCallback {
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IExportData/NotifyOperationProgress")]
        void NotifyOperationProgress(decimal progress);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, AsyncPattern=true, Action="http://tempuri.org/IExportData/NotifyOperationProgress")]
        System.IAsyncResult BeginNotifyOperationProgress(decimal progress, System.AsyncCallback callback, object asyncState);
        
        void EndNotifyOperationProgress(System.IAsyncResult result);
    }
}
