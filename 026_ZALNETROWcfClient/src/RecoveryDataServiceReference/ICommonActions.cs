namespace ZALNETRO.WcfClient.RecoveryDataServiceReference
{
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// Callback method names
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CallbackType", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models")]
    public enum CallbackType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UsbConnect = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AppUpdate = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DbCompatiblityUpdate = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ConsoleVisibility = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RecoveryToolVisibility = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ConfigLoaded = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LicenseUpdated = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ScanProgressChanged = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DiskScanFinished = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DiskScanFileRecovered = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ComputeScanPerformance = 10,
    }
}

namespace ZALNETRO.WcfClient.RecoveryDataServiceReference
{
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// Type of home links
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="HomeLinkType", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.ConsoleUIConfi" +
        "g")]
    public enum HomeLinkType : int {
        
        /// <summary>
        /// Facebook
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Facebook = 0,
        
        /// <summary>
        /// Twitter
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Twitter = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Google = 2,
    }
}

namespace ZALNETRO.WcfClient.RecoveryDataServiceReference
{
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// Defines common action methods
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="RecoveryDataServiceReference.ICommonActions", CallbackContract=typeof(ZALNETRO.WcfClient.RecoveryDataServiceReference.ICommonActionsCallback))]
    public interface ICommonActions
    {
        
        /// <summary>
        /// Performs any initialization on the server that is required for all users of the service.
        /// </summary>
        /// <param name="userFolder">Content directory</param>
        /// <param name="itunesBackupFolder">Outer directory</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommonActions/Init", ReplyAction="http://tempuri.org/ICommonActions/InitResponse")]
        void Init(System.IO.DirectoryInfo userFolder, System.IO.DirectoryInfo itunesBackupFolder);
        
        /// <summary>
        /// Performs any initialization on the server that is required for all users of the service.
        /// </summary>
        /// <param name="userFolder">Content directory</param>
        /// <param name="itunesBackupFolder">Outer directory</param>
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICommonActions/Init", ReplyAction="http://tempuri.org/ICommonActions/InitResponse")]
        System.IAsyncResult BeginInit(System.IO.DirectoryInfo userFolder, System.IO.DirectoryInfo itunesBackupFolder, System.AsyncCallback callback, object asyncState);
        
        /// <summary>
        /// Performs any initialization on the server that is required for all users of the service.
        /// </summary>
        void EndInit(System.IAsyncResult result);
        
        /// <summary>
        /// Registers user for callback actions
        /// </summary>
        /// <param name="type">Callback type <see cref="CallbackType"/></param>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommonActions/RegisterForCallback", ReplyAction="http://tempuri.org/ICommonActions/RegisterForCallbackResponse")]
        void RegisterForCallback(ZALNETRO.WcfClient.RecoveryDataServiceReference.CallbackType type);
        
        /// <summary>
        /// Registers user for callback actions
        /// </summary>
        /// <param name="type">Callback type <see cref="CallbackType"/></param>
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICommonActions/RegisterForCallback", ReplyAction="http://tempuri.org/ICommonActions/RegisterForCallbackResponse")]
        System.IAsyncResult BeginRegisterForCallback(ZALNETRO.WcfClient.RecoveryDataServiceReference.CallbackType type, System.AsyncCallback callback, object asyncState);
        
        /// <summary>
        /// Registers user for callback actions
        /// </summary>
        void EndRegisterForCallback(System.IAsyncResult result);
        
        /// <summary>
        /// Gets devices list
        /// </summary>
        /// <param name="deviceType">Device type <see cref="ZALNETRO.Enums.DeviceType"/></param>
        /// <returns>Returns list of device <see cref="RecoveryDataServiceReference.Device"/></returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommonActions/GetDevices", ReplyAction="http://tempuri.org/ICommonActions/GetDevicesResponse")]
        ZALNETRO.WcfClient.RecoveryDataServiceReference.Device[] GetDevices(ZALNETRO.Enums.DeviceType deviceType);
        
        /// <summary>
        /// Gets devices list
        /// </summary>
        /// <param name="deviceType">Device type <see cref="ZALNETRO.Enums.DeviceType"/></param>
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICommonActions/GetDevices", ReplyAction="http://tempuri.org/ICommonActions/GetDevicesResponse")]
        System.IAsyncResult BeginGetDevices(ZALNETRO.Enums.DeviceType deviceType, System.AsyncCallback callback, object asyncState);
        
        /// <summary>
        /// Gets devices list
        /// </summary>
        /// <returns>Returns list of device <see cref="RecoveryDataServiceReference.Device"/></returns>
        ZALNETRO.WcfClient.RecoveryDataServiceReference.Device[] EndGetDevices(System.IAsyncResult result);
        
        /// <summary>
        /// Removes user for specified callbacks app update
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommonActions/UnRegisterFromAppUpdates", ReplyAction="http://tempuri.org/ICommonActions/UnRegisterFromAppUpdatesResponse")]
        void UnRegisterFromAppUpdates();
        
        /// <summary>
        /// Removes user for specified callbacks app update
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICommonActions/UnRegisterFromAppUpdates", ReplyAction="http://tempuri.org/ICommonActions/UnRegisterFromAppUpdatesResponse")]
        System.IAsyncResult BeginUnRegisterFromAppUpdates(System.AsyncCallback callback, object asyncState);
        
        /// <summary>
        /// Removes user for specified callbacks app update
        /// </summary>
        void EndUnRegisterFromAppUpdates(System.IAsyncResult result);
        
        /// <summary>
        /// Request to change console visibility
        /// </summary>
        /// <param name="isVisible">New value to be visible or not</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommonActions/RequestConsoleChangeVisibility", ReplyAction="http://tempuri.org/ICommonActions/RequestConsoleChangeVisibilityResponse")]
        void RequestConsoleChangeVisibility(bool isVisible);
        
        /// <summary>
        /// Request to change console visibility
        /// </summary>
        /// <param name="isVisible">New value to be visible or not</param>
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICommonActions/RequestConsoleChangeVisibility", ReplyAction="http://tempuri.org/ICommonActions/RequestConsoleChangeVisibilityResponse")]
        System.IAsyncResult BeginRequestConsoleChangeVisibility(bool isVisible, System.AsyncCallback callback, object asyncState);
        
        /// <summary>
        /// Request to change console visibility
        /// </summary>
        void EndRequestConsoleChangeVisibility(System.IAsyncResult result);
        
        /// <summary>
        /// Request to change recovery tool visibility
        /// </summary>
        /// <param name="isVisible">New value to be visible or not</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommonActions/RequestRecoveryToolChangeVisibility", ReplyAction="http://tempuri.org/ICommonActions/RequestRecoveryToolChangeVisibilityResponse")]
        void RequestRecoveryToolChangeVisibility(bool isVisible);
        
        /// <summary>
        /// Request to change recovery tool visibility
        /// </summary>
        /// <param name="isVisible">New value to be visible or not</param>
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICommonActions/RequestRecoveryToolChangeVisibility", ReplyAction="http://tempuri.org/ICommonActions/RequestRecoveryToolChangeVisibilityResponse")]
        System.IAsyncResult BeginRequestRecoveryToolChangeVisibility(bool isVisible, System.AsyncCallback callback, object asyncState);
        
        /// <summary>
        /// Request to change recovery tool visibility
        /// </summary>
        void EndRequestRecoveryToolChangeVisibility(System.IAsyncResult result);
        
        /// <summary>
        /// Method for checking service availability
        /// </summary>
        /// <returns>Returns true if service is responding</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICommonActions/Ping", ReplyAction="http://tempuri.org/ICommonActions/PingResponse")]
        bool Ping();
        
        /// <summary>
        /// Method for checking service availability
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICommonActions/Ping", ReplyAction="http://tempuri.org/ICommonActions/PingResponse")]
        System.IAsyncResult BeginPing(System.AsyncCallback callback, object asyncState);
        
        /// <summary>
        /// Method for checking service availability
        /// </summary>
        /// <returns>Returns true if service is responding</returns>
        bool EndPing(System.IAsyncResult result);
    }
    
    /// <summary>
    /// Defines callback server methods
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface ICommonActionsCallback
    {
        
        /// <summary>
        /// Callback method to notify about new connected device
        /// </summary>
        /// <param name="device">Instance of <see cref="RecoveryDataServiceReference.Device"/> device</param>
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/ICommonActions/NotifyDeviceConnected")]
        void NotifyDeviceConnected(ZALNETRO.WcfClient.RecoveryDataServiceReference.Device device);
        
        /// <summary>
        /// Callback method to notify about new connected device
        /// </summary>
        /// <param name="device">Instance of <see cref="RecoveryDataServiceReference.Device"/> device</param>
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, AsyncPattern=true, Action="http://tempuri.org/ICommonActions/NotifyDeviceConnected")]
        System.IAsyncResult BeginNotifyDeviceConnected(ZALNETRO.WcfClient.RecoveryDataServiceReference.Device device, System.AsyncCallback callback, object asyncState);
        
        /// <summary>
        /// Callback method to notify about new connected device
        /// </summary>
        void EndNotifyDeviceConnected(System.IAsyncResult result);
        
        /// <summary>
        /// Callback method to notify about disconnected devices
        /// </summary>
        /// <param name="device">Instance of <see cref="RecoveryDataServiceReference.Device"/> device</param>
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/ICommonActions/NotifyDeviceDisconnected")]
        void NotifyDeviceDisconnected(ZALNETRO.WcfClient.RecoveryDataServiceReference.Device device);
        
        /// <summary>
        /// Callback method to notify about disconnected devices
        /// </summary>
        /// <param name="device">Instance of <see cref="RecoveryDataServiceReference.Device"/> device</param>
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, AsyncPattern=true, Action="http://tempuri.org/ICommonActions/NotifyDeviceDisconnected")]
        System.IAsyncResult BeginNotifyDeviceDisconnected(ZALNETRO.WcfClient.RecoveryDataServiceReference.Device device, System.AsyncCallback callback, object asyncState);
        
        /// <summary>
        /// Callback method to notify about disconnected devices
        /// </summary>
        void EndNotifyDeviceDisconnected(System.IAsyncResult result);
        
        /// <summary>
        /// Callback method to notify about available app update
        /// </summary>
        /// <param name="versionInfo">Instance of <see cref="RecoveryDataServiceReference.VersionInfo"/> version info</param>
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/ICommonActions/NotifyAppUpdate")]
        void NotifyAppUpdate(ZALNETRO.WcfClient.RecoveryDataServiceReference.VersionInfo versionInfo);
        
        /// <summary>
        /// Callback method to notify about available app update
        /// </summary>
        /// <param name="versionInfo">Instance of <see cref="RecoveryDataServiceReference.VersionInfo"/> version info</param>
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, AsyncPattern=true, Action="http://tempuri.org/ICommonActions/NotifyAppUpdate")]
        System.IAsyncResult BeginNotifyAppUpdate(ZALNETRO.WcfClient.RecoveryDataServiceReference.VersionInfo versionInfo, System.AsyncCallback callback, object asyncState);
        
        /// <summary>
        /// Callback method to notify about available app update
        /// </summary>
        void EndNotifyAppUpdate(System.IAsyncResult result);
        
        /// <summary>
        /// Callback method to notify about console change visibility
        /// </summary>
        /// <param name="isVisible">New value of console visibility</param>
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/ICommonActions/NotifyConsoleVisibility")]
        void NotifyConsoleVisibility(bool isVisible);
        
        /// <summary>
        /// Callback method to notify about console change visibility
        /// </summary>
        /// <param name="isVisible">New value of console visibility</param>
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, AsyncPattern=true, Action="http://tempuri.org/ICommonActions/NotifyConsoleVisibility")]
        System.IAsyncResult BeginNotifyConsoleVisibility(bool isVisible, System.AsyncCallback callback, object asyncState);
        
        /// <summary>
        /// Callback method to notify about console change visibility
        /// </summary>
        void EndNotifyConsoleVisibility(System.IAsyncResult result);
        
        /// <summary>
        /// Callback method to notify about recovery tool visibility
        /// </summary>
        /// <param name="isVisible">New value of recovery tool visibility</param>
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/ICommonActions/NotifyRecoveryToolVisibility")]
        void NotifyRecoveryToolVisibility(bool isVisible);
        
        /// <summary>
        /// Callback method to notify about recovery tool visibility
        /// </summary>
        /// <param name="isVisible">New value of recovery tool visibility</param>
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, AsyncPattern=true, Action="http://tempuri.org/ICommonActions/NotifyRecoveryToolVisibility")]
        System.IAsyncResult BeginNotifyRecoveryToolVisibility(bool isVisible, System.AsyncCallback callback, object asyncState);
        
        /// <summary>
        /// Callback method to notify about recovery tool visibility
        /// </summary>
        void EndNotifyRecoveryToolVisibility(System.IAsyncResult result);
        
        /// <summary>
        /// Callback method to notify about loaded configuration
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/ICommonActions/NotifyConfigurationLoaded")]
        void NotifyConfigurationLoaded();
        
        /// <summary>
        /// Callback method to notify about loaded configuration
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, AsyncPattern=true, Action="http://tempuri.org/ICommonActions/NotifyConfigurationLoaded")]
        System.IAsyncResult BeginNotifyConfigurationLoaded(System.AsyncCallback callback, object asyncState);
        
        /// <summary>
        /// Callback method to notify about loaded configuration
        /// </summary>
        void EndNotifyConfigurationLoaded(System.IAsyncResult result);
        
        /// <summary>
        /// Callback method to notify about license updated
        /// </summary>
        /// <param name="license">Instance of updated <see cref="RecoveryDataServiceReference.LicenseData"/> license</param>
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/ICommonActions/NotifyLicenseUpdated")]
        void NotifyLicenseUpdated(ZALNETRO.WcfClient.RecoveryDataServiceReference.LicenseData license);
        
        /// <summary>
        /// Callback method to notify about license updated
        /// </summary>
        /// <param name="license">Instance of updated <see cref="RecoveryDataServiceReference.LicenseData"/> license</param>
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, AsyncPattern=true, Action="http://tempuri.org/ICommonActions/NotifyLicenseUpdated")]
        System.IAsyncResult BeginNotifyLicenseUpdated(ZALNETRO.WcfClient.RecoveryDataServiceReference.LicenseData license, System.AsyncCallback callback, object asyncState);
        
        /// <summary>
        /// Callback method to notify about license updated
        /// </summary>
        void EndNotifyLicenseUpdated(System.IAsyncResult result);
        
        /// <summary>
        /// Callback method to notify scan progress
        /// </summary>
        /// <param name="scanId">Scan's unique identifier</param>
        /// <param name="status">Scan status <see cref="RecoveryDataServiceReference.RecoveryProgress"/></param>
        /// <param name="progress">Scan progress</param>
        /// <param name="currentType">Scan content type <see cref="ZALNETRO.Enums.RecoveryLibWrapper.ScanType"/></param>
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/ICommonActions/NotifyScanProgress")]
        void NotifyScanProgress(System.Guid scanId, ZALNETRO.WcfClient.RecoveryDataServiceReference.RecoveryProgress status, int progress, System.Nullable<ZALNETRO.Enums.RecoveryLibWrapper.ScanType> currentType);
        
        /// <summary>
        /// Callback method to notify scan progress
        /// </summary>
        /// <param name="scanId">Scan's unique identifier</param>
        /// <param name="status">Scan status <see cref="RecoveryDataServiceReference.RecoveryProgress"/></param>
        /// <param name="progress">Scan progress</param>
        /// <param name="currentType">Scan content type <see cref="ZALNETRO.Enums.RecoveryLibWrapper.ScanType"/></param>
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, AsyncPattern=true, Action="http://tempuri.org/ICommonActions/NotifyScanProgress")]
        System.IAsyncResult BeginNotifyScanProgress(System.Guid scanId, ZALNETRO.WcfClient.RecoveryDataServiceReference.RecoveryProgress status, int progress, System.Nullable<ZALNETRO.Enums.RecoveryLibWrapper.ScanType> currentType, System.AsyncCallback callback, object asyncState);
        
        /// <summary>
        /// Callback method to notify scan progress
        /// </summary>
        void EndNotifyScanProgress(System.IAsyncResult result);
        
        /// <summary>
        /// Callback method to notify disk scan progress
        /// </summary>
        /// <param name="numberOfFilesRecovered">Number of recovered files</param>
        /// <param name="isCancelled">Is scan cancelled</param>
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/ICommonActions/NotifyDiskScan")]
        void NotifyDiskScan(int numberOfFilesRecovered, bool isCancelled);
        
        /// <summary>
        /// Callback method to notify disk scan progress
        /// </summary>
        /// <param name="numberOfFilesRecovered">Number of recovered files</param>
        /// <param name="isCancelled">Is scan cancelled</param>
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, AsyncPattern=true, Action="http://tempuri.org/ICommonActions/NotifyDiskScan")]
        System.IAsyncResult BeginNotifyDiskScan(int numberOfFilesRecovered, bool isCancelled, System.AsyncCallback callback, object asyncState);
        
        /// <summary>
        /// Callback method to notify disk scan progress
        /// </summary>
        void EndNotifyDiskScan(System.IAsyncResult result);
        
        /// <summary>
        /// Callback method to notify on the end of scan performance
        /// </summary>
        /// <param name="status">Scan status</param>
        /// <param name="currentType">Scan content type</param>
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/ICommonActions/NotifyComputeScanPerformance")]
        void NotifyComputeScanPerformance(ZALNETRO.WcfClient.RecoveryDataServiceReference.RecoveryProgress status, System.Nullable<ZALNETRO.Enums.RecoveryLibWrapper.ScanType> currentType);
        
        /// <summary>
        /// Callback method to notify on the end of scan performance
        /// </summary>
        /// <param name="status">Scan status</param>
        /// <param name="currentType">Scan content type</param>
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, AsyncPattern=true, Action="http://tempuri.org/ICommonActions/NotifyComputeScanPerformance")]
        System.IAsyncResult BeginNotifyComputeScanPerformance(ZALNETRO.WcfClient.RecoveryDataServiceReference.RecoveryProgress status, System.Nullable<ZALNETRO.Enums.RecoveryLibWrapper.ScanType> currentType, System.AsyncCallback callback, object asyncState);
        
        /// <summary>
        /// Callback method to notify on the end of scan performance
        /// </summary>
        void EndNotifyComputeScanPerformance(System.IAsyncResult result);
        
        /// <summary>
        /// Callback method to notify about successfully downloaded compatibility database
        /// </summary>
        /// <param name="directory">Path to downloaded database</param>
        /// <param name="filename">Filename of downloaded database</param>
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/ICommonActions/NotifyCompatibilityDbSuccessfullyDownloaded")]
        void NotifyCompatibilityDbSuccessfullyDownloaded(string directory, string filename);
        
        /// <summary>
        /// Callback method to notify about successfully downloaded compatibility database
        /// </summary>
        /// <param name="directory">Path to downloaded database</param>
        /// <param name="filename">Filename of downloaded database</param>
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, AsyncPattern=true, Action="http://tempuri.org/ICommonActions/NotifyCompatibilityDbSuccessfullyDownloaded")]
        System.IAsyncResult BeginNotifyCompatibilityDbSuccessfullyDownloaded(string directory, string filename, System.AsyncCallback callback, object asyncState);
        
        /// <summary>
        /// Callback method to notify about successfully downloaded compatibility database
        /// </summary>
        void EndNotifyCompatibilityDbSuccessfullyDownloaded(System.IAsyncResult result);
        
        /// <summary>
        /// Callback method for notification about recovered file
        /// </summary>
        /// <param name="file">Instance of recovered file <see cref="RecoveryDataServiceReference.File"/></param>
        /// <param name="type">File's content's type <see cref="ZALNETRO.Enums.ContentType"/></param>
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/ICommonActions/NotifyFileRecovered")]
        void NotifyFileRecovered(ZALNETRO.WcfClient.RecoveryDataServiceReference.File file, ZALNETRO.Enums.ContentType type);
        
        /// <summary>
        /// Callback method for notification about recovered file
        /// </summary>
        /// <param name="file">Instance of recovered file <see cref="RecoveryDataServiceReference.File"/></param>
        /// <param name="type">File's content's type <see cref="ZALNETRO.Enums.ContentType"/></param>
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, AsyncPattern=true, Action="http://tempuri.org/ICommonActions/NotifyFileRecovered")]
        System.IAsyncResult BeginNotifyFileRecovered(ZALNETRO.WcfClient.RecoveryDataServiceReference.File file, ZALNETRO.Enums.ContentType type, System.AsyncCallback callback, object asyncState);
        
        /// <summary>
        /// Callback method for notification about recovered file
        /// </summary>
        void EndNotifyFileRecovered(System.IAsyncResult result);
    }
}
