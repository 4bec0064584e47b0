// Stands in for the backend Windows service's contracts (not rebuilt): only the operations the Console (021) calls, named
// as the client's (026), so the default Actions (http://tempuri.org/<Contract>/<Operation>, ...Response) are the client's;
// data, callback and fault contracts are 026's types, the fault declared as the client declares it.
using System;
using System.IO;
using System.ServiceModel;
using ZALNETRO.Enums;
using ZALNETRO.WcfClient.RecoveryDataServiceReference;

namespace RecoveryService
{
    [ServiceContract(CallbackContract = typeof(ICommonActionsCallback))]
    public interface ICommonActions
    {
        [OperationContract] void Init(DirectoryInfo userFolder, DirectoryInfo itunesBackupFolder);
        [OperationContract] void RegisterForCallback(CallbackType type);
        [OperationContract] void UnRegisterFromAppUpdates();
        [OperationContract] void RequestConsoleChangeVisibility(bool isVisible);
        [OperationContract] void RequestRecoveryToolChangeVisibility(bool isVisible);
        [OperationContract] bool Ping();
    }

    [ServiceContract]
    public interface IConsoleUiConfiguration
    {
        [OperationContract] void LoadConfiguration(string cultureName);
        [OperationContract] HomeLink[] GetHomeLinks();
        [OperationContract] SupportLink[] GetSupportLinks();
        [OperationContract] SupportFaq[] GetSupportFaqs();
        [OperationContract] StoreLink[] GetStoreLinks();
        [OperationContract] SettingLink[] GetSettingLinks();
        [OperationContract] StorePurchaseOption[] GetStorePurchaseOptions();
        [OperationContract] EssentialsLinks GetEssentialLinks();
        [OperationContract] CompatibilityDbVersionInfo CheckForCompatibilityDbUpdate();
        [OperationContract] void DownloadCompatibilityDb(Uri compatibilityDbFileUrl);
        [OperationContract] RecoverySignaturesVersionInfo GetDefinitionsUpdateDate();
        [OperationContract] Os[] GetCompatibleOses();
        [OperationContract] VersionInfo CheckForUpdatedVersion();
    }

    [ServiceContract]
    public interface ILicensing
    {
        [OperationContract] LicenseData CheckLicense();
        [OperationContract, FaultContract(typeof(LicenseError), Action = "http://tempuri.org/ILicensing/ActivateLicenseErrorFault", Name = "LicenseError", Namespace = "http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions")]
        LicenseData Activate(string activationCode);
    }

    [ServiceContract(CallbackContract = typeof(IRecoverySourcesCallback))]
    public interface IRecoverySources
    {
        [OperationContract] string QueryInstalledItunesVersion();
        [OperationContract] ScanDescription[] ListSavedScans(DeviceType deviceType, BackupSource backupSource);
    }

    [ServiceContract]
    public interface ITracking
    {
        [OperationContract(IsOneWay = true)] void PublishGUIEvent(GuiEventRequest request);
        [OperationContract(IsOneWay = true)] void PublishFirstRun(string datenow);
        [OperationContract(IsOneWay = true)] void PublishFirstRunPreference(ApplicationNames appName);
        [OperationContract(IsOneWay = true)] void PublishSoftwareBuildInfo(SoftwareBuildInfoEventRequest request);
        [OperationContract(IsOneWay = true)] void PublishDeviceConnectedEvent(Device device);
        [OperationContract(IsOneWay = true)] void PublishDeviceDisconnectedEvent(Device device);
        [OperationContract(IsOneWay = true)] void PublishCloseEvent(ApplicationNames appName);
    }
}
