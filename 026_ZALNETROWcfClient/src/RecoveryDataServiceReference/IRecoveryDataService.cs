using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Activation;
using ZALNETRO.Enums;
using ZALNETRO.WcfClient.RecoveryDataServiceReference;

namespace ZALNETRO.WcfClient.RecoveryDataServiceReference
{
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(ConfigurationName = "RecoveryDataServiceReference.IScanning")]
    public interface IScanning
    {
        [OperationContract(Action = "http://tempuri.org/IScanning/StartScan", ReplyAction = "http://tempuri.org/IScanning/StartScanResponse")]
        Guid StartScan(ScanDescription scanDescription, System.IO.DirectoryInfo backupLocation);

        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IScanning/StartScan", ReplyAction = "http://tempuri.org/IScanning/StartScanResponse")]
        IAsyncResult BeginStartScan(ScanDescription scanDescription, System.IO.DirectoryInfo backupLocation, AsyncCallback callback, object asyncState);

        Guid EndStartScan(IAsyncResult result);

        [OperationContract(Action = "http://tempuri.org/IScanning/PauseScan", ReplyAction = "http://tempuri.org/IScanning/PauseScanResponse")]
        void PauseScan();

        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IScanning/PauseScan", ReplyAction = "http://tempuri.org/IScanning/PauseScanResponse")]
        IAsyncResult BeginPauseScan(AsyncCallback callback, object asyncState);

        void EndPauseScan(IAsyncResult result);

        [OperationContract(Action = "http://tempuri.org/IScanning/ResumeScan", ReplyAction = "http://tempuri.org/IScanning/ResumeScanResponse")]
        void ResumeScan();

        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IScanning/ResumeScan", ReplyAction = "http://tempuri.org/IScanning/ResumeScanResponse")]
        IAsyncResult BeginResumeScan(AsyncCallback callback, object asyncState);

        void EndResumeScan(IAsyncResult result);

        [OperationContract(Action = "http://tempuri.org/IScanning/CancelScan", ReplyAction = "http://tempuri.org/IScanning/CancelScanResponse")]
        void CancelScan();

        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IScanning/CancelScan", ReplyAction = "http://tempuri.org/IScanning/CancelScanResponse")]
        IAsyncResult BeginCancelScan(AsyncCallback callback, object asyncState);

        void EndCancelScan(IAsyncResult result);

        [OperationContract(Action = "http://tempuri.org/IScanning/GetScanStatus", ReplyAction = "http://tempuri.org/IScanning/GetScanStatusResponse")]
        byte GetScanStatus();

        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IScanning/GetScanStatus", ReplyAction = "http://tempuri.org/IScanning/GetScanStatusResponse")]
        IAsyncResult BeginGetScanStatus(AsyncCallback callback, object asyncState);

        byte EndGetScanStatus(IAsyncResult result);

        [OperationContract(Action = "http://tempuri.org/IScanning/RefreshScanDescription", ReplyAction = "http://tempuri.org/IScanning/RefreshScanDescriptionResponse")]
        void RefreshScanDescription(ScanDescription scanDescription);

        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IScanning/RefreshScanDescription", ReplyAction = "http://tempuri.org/IScanning/RefreshScanDescriptionResponse")]
        IAsyncResult BeginRefreshScanDescription(ScanDescription scanDescription, AsyncCallback callback, object asyncState);

        void EndRefreshScanDescription(IAsyncResult result);

        [OperationContract(Action = "http://tempuri.org/IScanning/ScanNextPart", ReplyAction = "http://tempuri.org/IScanning/ScanNextPartResponse")]
        void ScanNextPart();

        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IScanning/ScanNextPart", ReplyAction = "http://tempuri.org/IScanning/ScanNextPartResponse")]
        IAsyncResult BeginScanNextPart(AsyncCallback callback, object asyncState);

        void EndScanNextPart(IAsyncResult result);
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(ConfigurationName = "RecoveryDataServiceReference.ITracking")]
    public interface ITracking
    {
        [OperationContract(IsOneWay = true, Action = "http://tempuri.org/ITracking/PublishDeviceConnectedEvent")]
        void PublishDeviceConnectedEvent(Device device);

        [OperationContract(IsOneWay = true, AsyncPattern = true, Action = "http://tempuri.org/ITracking/PublishDeviceConnectedEvent")]
        IAsyncResult BeginPublishDeviceConnectedEvent(Device device, AsyncCallback callback, object asyncState);

        void EndPublishDeviceConnectedEvent(IAsyncResult result);

        [OperationContract(IsOneWay = true, Action = "http://tempuri.org/ITracking/PublishDeviceDisconnectedEvent")]
        void PublishDeviceDisconnectedEvent(Device device);

        [OperationContract(IsOneWay = true, AsyncPattern = true, Action = "http://tempuri.org/ITracking/PublishDeviceDisconnectedEvent")]
        IAsyncResult BeginPublishDeviceDisconnectedEvent(Device device, AsyncCallback callback, object asyncState);

        void EndPublishDeviceDisconnectedEvent(IAsyncResult result);

        [OperationContract(IsOneWay = true, Action = "http://tempuri.org/ITracking/PublishSoftwareBuildInfo")]
        void PublishSoftwareBuildInfo(SoftwareBuildInfoEventRequest request);

        [OperationContract(IsOneWay = true, AsyncPattern = true, Action = "http://tempuri.org/ITracking/PublishSoftwareBuildInfo")]
        IAsyncResult BeginPublishSoftwareBuildInfo(SoftwareBuildInfoEventRequest request, AsyncCallback callback, object asyncState);

        void EndPublishSoftwareBuildInfo(IAsyncResult result);

        [OperationContract(IsOneWay = true, Action = "http://tempuri.org/ITracking/PublishActivatedEvent")]
        void PublishActivatedEvent(ActivationEventRequest request);

        [OperationContract(IsOneWay = true, AsyncPattern = true, Action = "http://tempuri.org/ITracking/PublishActivatedEvent")]
        IAsyncResult BeginPublishActivatedEvent(ActivationEventRequest request, AsyncCallback callback, object asyncState);

        void EndPublishActivatedEvent(IAsyncResult result);

        [OperationContract(IsOneWay = true, Action = "http://tempuri.org/ITracking/PublishUnhandledErrorEvent")]
        void PublishUnhandledErrorEvent(UnhandledErrorEventRequest request);

        [OperationContract(IsOneWay = true, AsyncPattern = true, Action = "http://tempuri.org/ITracking/PublishUnhandledErrorEvent")]
        IAsyncResult BeginPublishUnhandledErrorEvent(UnhandledErrorEventRequest request, AsyncCallback callback, object asyncState);

        void EndPublishUnhandledErrorEvent(IAsyncResult result);

        [OperationContract(IsOneWay = true, Action = "http://tempuri.org/ITracking/PublishGUIEvent")]
        void PublishGUIEvent(GuiEventRequest request);

        [OperationContract(IsOneWay = true, AsyncPattern = true, Action = "http://tempuri.org/ITracking/PublishGUIEvent")]
        IAsyncResult BeginPublishGUIEvent(GuiEventRequest request, AsyncCallback callback, object asyncState);

        void EndPublishGUIEvent(IAsyncResult result);

        [OperationContract(IsOneWay = true, Action = "http://tempuri.org/ITracking/PublishRecoveruInfoEvent")]
        void PublishRecoveruInfoEvent(Dictionary<string, string> recoveryItemsInfo);

        [OperationContract(IsOneWay = true, AsyncPattern = true, Action = "http://tempuri.org/ITracking/PublishRecoveruInfoEvent")]
        IAsyncResult BeginPublishRecoveruInfoEvent(Dictionary<string, string> recoveryItemsInfo, AsyncCallback callback, object asyncState);

        void EndPublishRecoveruInfoEvent(IAsyncResult result);

        [OperationContract(IsOneWay = true, Action = "http://tempuri.org/ITracking/PublishUniqueInstall")]
        void PublishUniqueInstall(string dateStr);

        [OperationContract(IsOneWay = true, AsyncPattern = true, Action = "http://tempuri.org/ITracking/PublishUniqueInstall")]
        IAsyncResult BeginPublishUniqueInstall(string dateStr, AsyncCallback callback, object asyncState);

        void EndPublishUniqueInstall(IAsyncResult result);

        [OperationContract(IsOneWay = true, Action = "http://tempuri.org/ITracking/PublishScanPerformance")]
        void PublishScanPerformance(ScanPerformanceRequest request);

        [OperationContract(IsOneWay = true, AsyncPattern = true, Action = "http://tempuri.org/ITracking/PublishScanPerformance")]
        IAsyncResult BeginPublishScanPerformance(ScanPerformanceRequest request, AsyncCallback callback, object asyncState);

        void EndPublishScanPerformance(IAsyncResult result);

        [OperationContract(IsOneWay = true, Action = "http://tempuri.org/ITracking/PublishFirstRun")]
        void PublishFirstRun(string datenow);

        [OperationContract(IsOneWay = true, AsyncPattern = true, Action = "http://tempuri.org/ITracking/PublishFirstRun")]
        IAsyncResult BeginPublishFirstRun(string datenow, AsyncCallback callback, object asyncState);

        void EndPublishFirstRun(IAsyncResult result);

        [OperationContract(IsOneWay = true, Action = "http://tempuri.org/ITracking/PublishDeviceBackupStatus")]
        void PublishDeviceBackupStatus(DeviceOrIcloudBackupStatusRequest request);

        [OperationContract(IsOneWay = true, AsyncPattern = true, Action = "http://tempuri.org/ITracking/PublishDeviceBackupStatus")]
        IAsyncResult BeginPublishDeviceBackupStatus(DeviceOrIcloudBackupStatusRequest request, AsyncCallback callback, object asyncState);

        void EndPublishDeviceBackupStatus(IAsyncResult result);

        [OperationContract(IsOneWay = true, Action = "http://tempuri.org/ITracking/PublishIcloudBackupStatus")]
        void PublishIcloudBackupStatus(DeviceOrIcloudBackupStatusRequest request);

        [OperationContract(IsOneWay = true, AsyncPattern = true, Action = "http://tempuri.org/ITracking/PublishIcloudBackupStatus")]
        IAsyncResult BeginPublishIcloudBackupStatus(DeviceOrIcloudBackupStatusRequest request, AsyncCallback callback, object asyncState);

        void EndPublishIcloudBackupStatus(IAsyncResult result);

        [OperationContract(IsOneWay = true, Action = "http://tempuri.org/ITracking/PublishBackupsInfoEvent")]
        void PublishBackupsInfoEvent(BackupInfoRequest request);

        [OperationContract(IsOneWay = true, AsyncPattern = true, Action = "http://tempuri.org/ITracking/PublishBackupsInfoEvent")]
        IAsyncResult BeginPublishBackupsInfoEvent(BackupInfoRequest request, AsyncCallback callback, object asyncState);

        void EndPublishBackupsInfoEvent(IAsyncResult result);

        [OperationContract(IsOneWay = true, Action = "http://tempuri.org/ITracking/PublishScanSelectedBackupInfoEvent")]
        void PublishScanSelectedBackupInfoEvent(ScanSelectedBackupInfoRequest request);

        [OperationContract(IsOneWay = true, AsyncPattern = true, Action = "http://tempuri.org/ITracking/PublishScanSelectedBackupInfoEvent")]
        IAsyncResult BeginPublishScanSelectedBackupInfoEvent(ScanSelectedBackupInfoRequest request, AsyncCallback callback, object asyncState);

        void EndPublishScanSelectedBackupInfoEvent(IAsyncResult result);

        [OperationContract(IsOneWay = true, Action = "http://tempuri.org/ITracking/PublishCloseEvent")]
        void PublishCloseEvent(ApplicationNames appName);

        [OperationContract(IsOneWay = true, AsyncPattern = true, Action = "http://tempuri.org/ITracking/PublishCloseEvent")]
        IAsyncResult BeginPublishCloseEvent(ApplicationNames appName, AsyncCallback callback, object asyncState);

        void EndPublishCloseEvent(IAsyncResult result);

        [OperationContract(IsOneWay = true, Action = "http://tempuri.org/ITracking/PublishFirstRunPreference")]
        void PublishFirstRunPreference(ApplicationNames appName);

        [OperationContract(IsOneWay = true, AsyncPattern = true, Action = "http://tempuri.org/ITracking/PublishFirstRunPreference")]
        IAsyncResult BeginPublishFirstRunPreference(ApplicationNames appName, AsyncCallback callback, object asyncState);

        void EndPublishFirstRunPreference(IAsyncResult result);

    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(ConfigurationName = "RecoveryDataServiceReference.IRestoreData")]
    public interface IRestoreData
    {
        [OperationContract(Action = "http://tempuri.org/IRestoreData/CheckRecoveryAppInstalled", ReplyAction = "http://tempuri.org/IRestoreData/CheckRecoveryAppInstalledResponse")]
        [FaultContract(typeof(RestoreException), Action = "http://tempuri.org/IRestoreData/CheckRecoveryAppInstalledRestoreExceptionFault", Name = "RestoreException", Namespace = "http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions")]
        bool CheckRecoveryAppInstalled(DeviceType deviceType, string deviceUdid);

        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IRestoreData/CheckRecoveryAppInstalled", ReplyAction = "http://tempuri.org/IRestoreData/CheckRecoveryAppInstalledResponse")]
        IAsyncResult BeginCheckRecoveryAppInstalled(DeviceType deviceType, string deviceUdid, AsyncCallback callback, object asyncState);

        bool EndCheckRecoveryAppInstalled(IAsyncResult result);

        [OperationContract(Action = "http://tempuri.org/IRestoreData/RestoreConversations", ReplyAction = "http://tempuri.org/IRestoreData/RestoreConversationsResponse")]
        [FaultContract(typeof(RestoreException), Action = "http://tempuri.org/IRestoreData/RestoreConversationsRestoreExceptionFault", Name = "RestoreException", Namespace = "http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions")]
        void RestoreConversations(ScanDescription scanDescription, long[] conversationIds, long[] messageIds);

        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IRestoreData/RestoreConversations", ReplyAction = "http://tempuri.org/IRestoreData/RestoreConversationsResponse")]
        IAsyncResult BeginRestoreConversations(ScanDescription scanDescription, long[] conversationIds, long[] messageIds, AsyncCallback callback, object asyncState);

        void EndRestoreConversations(IAsyncResult result);

        [OperationContract(Action = "http://tempuri.org/IRestoreData/RestoreWhatsappConversations", ReplyAction = "http://tempuri.org/IRestoreData/RestoreWhatsappConversationsResponse")]
        [FaultContract(typeof(RestoreException), Action = "http://tempuri.org/IRestoreData/RestoreWhatsappConversationsRestoreExceptionFault", Name = "RestoreException", Namespace = "http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions")]
        void RestoreWhatsappConversations(ScanDescription scanDescription, long[] whatsappConversationIds, long[] whatsappMessageIds);

        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IRestoreData/RestoreWhatsappConversations", ReplyAction = "http://tempuri.org/IRestoreData/RestoreWhatsappConversationsResponse")]
        IAsyncResult BeginRestoreWhatsappConversations(ScanDescription scanDescription, long[] whatsappConversationIds, long[] whatsappMessageIds, AsyncCallback callback, object asyncState);

        void EndRestoreWhatsappConversations(IAsyncResult result);

        [OperationContract(Action = "http://tempuri.org/IRestoreData/RestoreContacts", ReplyAction = "http://tempuri.org/IRestoreData/RestoreContactsResponse")]
        [FaultContract(typeof(RestoreException), Action = "http://tempuri.org/IRestoreData/RestoreContactsRestoreExceptionFault", Name = "RestoreException", Namespace = "http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions")]
        void RestoreContacts(ScanDescription scanDescription, long[] contactIds);

        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IRestoreData/RestoreContacts", ReplyAction = "http://tempuri.org/IRestoreData/RestoreContactsResponse")]
        IAsyncResult BeginRestoreContacts(ScanDescription scanDescription, long[] contactIds, AsyncCallback callback, object asyncState);

        void EndRestoreContacts(IAsyncResult result);

        [OperationContract(Action = "http://tempuri.org/IRestoreData/RestoreEvents", ReplyAction = "http://tempuri.org/IRestoreData/RestoreEventsResponse")]
        [FaultContract(typeof(RestoreException), Action = "http://tempuri.org/IRestoreData/RestoreEventsRestoreExceptionFault", Name = "RestoreException", Namespace = "http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions")]
        void RestoreEvents(ScanDescription scanDescription, long[] eventIds);

        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IRestoreData/RestoreEvents", ReplyAction = "http://tempuri.org/IRestoreData/RestoreEventsResponse")]
        IAsyncResult BeginRestoreEvents(ScanDescription scanDescription, long[] eventIds, AsyncCallback callback, object asyncState);

        void EndRestoreEvents(IAsyncResult result);

        [OperationContract(Action = "http://tempuri.org/IRestoreData/RestoreCalls", ReplyAction = "http://tempuri.org/IRestoreData/RestoreCallsResponse")]
        [FaultContract(typeof(RestoreException), Action = "http://tempuri.org/IRestoreData/RestoreCallsRestoreExceptionFault", Name = "RestoreException", Namespace = "http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions")]
        void RestoreCalls(ScanDescription scanDescription, long[] callIds);

        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IRestoreData/RestoreCalls", ReplyAction = "http://tempuri.org/IRestoreData/RestoreCallsResponse")]
        IAsyncResult BeginRestoreCalls(ScanDescription scanDescription, long[] callIds, AsyncCallback callback, object asyncState);

        void EndRestoreCalls(IAsyncResult result);

        [OperationContract(Action = "http://tempuri.org/IRestoreData/RestoreNotes", ReplyAction = "http://tempuri.org/IRestoreData/RestoreNotesResponse")]
        [FaultContract(typeof(RestoreException), Action = "http://tempuri.org/IRestoreData/RestoreNotesRestoreExceptionFault", Name = "RestoreException", Namespace = "http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions")]
        void RestoreNotes(ScanDescription scanDescription, long[] noteIds);

        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IRestoreData/RestoreNotes", ReplyAction = "http://tempuri.org/IRestoreData/RestoreNotesResponse")]
        IAsyncResult BeginRestoreNotes(ScanDescription scanDescription, long[] noteIds, AsyncCallback callback, object asyncState);

        void EndRestoreNotes(IAsyncResult result);
    }
}
