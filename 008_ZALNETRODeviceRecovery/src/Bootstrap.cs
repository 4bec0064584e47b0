using Ninject;
using Ninject.Extensions.Logging.Log4net;
using Ninject.Planning.Bindings.Resolvers;
using ZALNETRO.AppleDevice.DIModules;
using ZALNETRO.DeviceLicenseManagement.DIModules;
using ZALNETRO.DeviceRecovery.DIModules;
using ZALNETRO.ExportLib.DIModules;
using ZALNETRO.Infrastructure.DIModules;
using ZALNETRO.Intercom.DIModules;
using ZALNETRO.RecoveryLib.DIModules;
using ZALNETRO.RestoreLib.DIModules;
using ZALNETRO.Scanning.DIModules;
using ZALNETRO.Tracking.DIModules;
using ZALNETRO.Updater.DIModules;
using ZALNETRO.Utils.DIModules;
using ZALNETRO.XMLConfigurator.DIModules;

namespace ZALNETRO.DeviceRecovery
{
    /// <summary>
    /// Ninject composition root of the recovery tool.
    /// </summary>
    public class Bootstrap
    {
        private static Bootstrap _instance;

        /// <summary>
        /// Built on first read and kept for the life of the process; App.OnStartup hands its Kernel
        /// to InitBasicApp.
        /// </summary>
        public static Bootstrap Instance => _instance ?? (_instance = new Bootstrap());

        public IKernel Kernel { get; }

        private Bootstrap()
        {
            // With LoadExtensions off, no extension is picked up from the folder; logging comes
            // only from Log4NetModule, loaded below.
            Kernel = new StandardKernel(new NinjectSettings { LoadExtensions = false });
            // Only what a module binds is resolved.
            Kernel.Components.Remove<IMissingBindingResolver, SelfBindingResolver>();

            // Each module can be loaded once. Loading one twice, or two modules with the same
            // name, throws.
            Kernel.Load<Log4NetModule>();
            Kernel.Load<UtilsModule>();
            Kernel.Load<AppInfrastructureModule>();
            Kernel.Load<XMLConfiguratorModule>();
            Kernel.Load<UpdaterModule>();
            Kernel.Load<DeviceLicenseManagementModule>();
            Kernel.Load<MixpanelTrackingModule>();
            Kernel.Load<IntercomTrackingModule>();
            Kernel.Load<AppleDeviceModule>();
            Kernel.Load<RecoveryLibModule>();
            Kernel.Load<ScanningModule>();
            Kernel.Load<ExportLibModule>();
            Kernel.Load<RestoreLibModule>();
            Kernel.Load<ServicesModule>();
            Kernel.Load<ViewsModule>();
            Kernel.Load<ViewModelsModule>();
        }
    }
}
