// Stands in for the backend Windows service (not rebuilt) that the Console (021) reaches over WCF: plain answers that let
// the Console's screens work. Lists are empty, the About link is config.xml's, no update or device is ever reported, the machine was never activated and
// every activation code is refused. Endpoints come from App.config.
using System;
using System.Collections.Generic;
using System.ServiceModel;
using ZALNETRO.Enums;
using ZALNETRO.Infrastructure.Data;
using ZALNETRO.WcfClient.RecoveryDataServiceReference;
using LicenseData = ZALNETRO.WcfClient.RecoveryDataServiceReference.LicenseData;

namespace RecoveryService
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class PlainRecoveryService : ICommonActions, IConsoleUiConfiguration, ILicensing, IRecoverySources, ITracking
    {
        private readonly List<KeyValuePair<CallbackType, ICommonActionsCallback>> _callbacks = new List<KeyValuePair<CallbackType, ICommonActionsCallback>>();

        public static void Main()
        {
            using (var host = new ServiceHost(new PlainRecoveryService()))
            {
                host.Open();
                foreach (var endpoint in host.Description.Endpoints) Console.WriteLine(endpoint.Address);
                Console.WriteLine("Press a key to stop.");
                Console.ReadKey(true);
            }
        }

        public void Init(System.IO.DirectoryInfo userFolder, System.IO.DirectoryInfo itunesBackupFolder) { }

        public void RegisterForCallback(CallbackType type)
        {
            lock (_callbacks) _callbacks.Add(new KeyValuePair<CallbackType, ICommonActionsCallback>(type, OperationContext.Current.GetCallbackChannel<ICommonActionsCallback>()));
        }

        // No update is ever announced, so there is nothing to stop.
        public void UnRegisterFromAppUpdates() { }

        /// <summary>A second Console asks for the first one: each Console registered for ConsoleVisibility is told.</summary>
        public void RequestConsoleChangeVisibility(bool isVisible)
        {
            lock (_callbacks)
                foreach (var callback in _callbacks)
                    if (callback.Key == CallbackType.ConsoleVisibility)
                        try { callback.Value.NotifyConsoleVisibility(isVisible); }
                        catch (Exception e) { Console.WriteLine(e.Message); }
        }

        public void RequestRecoveryToolChangeVisibility(bool isVisible) { }
        public bool Ping() => true;

        public void LoadConfiguration(string cultureName) { }
        public HomeLink[] GetHomeLinks() => new HomeLink[0];
        public SupportLink[] GetSupportLinks() => new SupportLink[0];
        public SupportFaq[] GetSupportFaqs() => new SupportFaq[0];
        public StoreLink[] GetStoreLinks() => new StoreLink[0];
        public SettingLink[] GetSettingLinks() => new SettingLink[0];
        public StorePurchaseOption[] GetStorePurchaseOptions() => new StorePurchaseOption[0];
        // The About link of 020's shipped config.xml (essentials/AboutSoftwareLink): the Console's About popup opens it.
        public EssentialsLinks GetEssentialLinks() => new EssentialsLinks { AboutSoftwareLink = "http://localhost/about" };
        public CompatibilityDbVersionInfo CheckForCompatibilityDbUpdate() => null;
        public void DownloadCompatibilityDb(Uri compatibilityDbFileUrl) { }
        public RecoverySignaturesVersionInfo GetDefinitionsUpdateDate() => new RecoverySignaturesVersionInfo { Version = "1.0" };
        public Os[] GetCompatibleOses() => new Os[0];
        // The version built here, as the Console's: no newer one.
        public VersionInfo CheckForUpdatedVersion() => new VersionInfo { Version = typeof(PlainRecoveryService).Assembly.GetName().Version };

        public LicenseData CheckLicense() => new LicenseData { Mode = LicenseMode.NotSet };
        public LicenseData Activate(string activationCode) => throw new FaultException<LicenseError>(new LicenseError(), "The activation code is not valid.");

        public string QueryInstalledItunesVersion() => null;
        public ScanDescription[] ListSavedScans(DeviceType deviceType, BackupSource backupSource) => new ScanDescription[0];

        public void PublishGUIEvent(GuiEventRequest request) { }
        public void PublishFirstRun(string datenow) { }
        public void PublishFirstRunPreference(ApplicationNames appName) { }
        public void PublishSoftwareBuildInfo(SoftwareBuildInfoEventRequest request) { }
        public void PublishDeviceConnectedEvent(Device device) { }
        public void PublishDeviceDisconnectedEvent(Device device) { }
        public void PublishCloseEvent(ApplicationNames appName) { }
    }
}
