/*
 * Registers the WCF client's service wrappers and the server callback receiver with Ninject when
 * the module loads, and removes registrations keyed on the implementation types when it unloads.
 * Every binding in Load uses singleton scope, so each interface resolves to one shared instance
 * for the life of the kernel.
 */
using ZALNETRO.WcfClient.RecoveryDataServiceReference;
using ZALNETRO.WcfClient.Contracts;
using ZALNETRO.WcfClient.Services;
using Ninject;
using Ninject.Modules;
 

namespace ZALNETRO.WcfClient.DIModules
{
        public class WcfClientModule : NinjectModule
        {
            public override void Load()
            {
                // A single binding that lists four service types maps all of them to one
                // ClientCallback instance. An event raised through one callback interface
                // therefore reaches subscribers that resolved any of the other three.
                Bind<ICommonActionsCallback, IRecoverySourcesCallback, ICallbackService, IExportDataCallback>().To<ClientCallback>().InSingletonScope();
                // Service wrappers are singletons, so every consumer shares the same service
                // object and whatever state it holds.
                Bind<ILicensingService>().To<LicensingService>().InSingletonScope();
                Bind<ICommonService>().To<CommonService>().InSingletonScope();
                Bind<IExportDataService>().To<ExportDataService>().InSingletonScope();
                Bind<IRecoveryDataService>().To<RecoveryDataService>().InSingletonScope();
                Bind<IRestoreDataService>().To<RestoreDataService>().InSingletonScope();
                Bind<IRecoverySourcesService>().To<RecoverySourcesService>().InSingletonScope();
                Bind<IConsoleUiConfigurationService>().To<ConsoleUIConfigurationService>().InSingletonScope();
                Bind<IScanningService>().To<ScanningService>().InSingletonScope();
                Bind<ITrackingService>().To<TrackingService>().InSingletonScope();
                Bind<IDiskScanService>().To<DiskScanService>().InSingletonScope();
                
            }
            public override void Unload()
            {
                Unbind<ClientCallback>();
                Unbind<LicensingService>();
                Unbind<CommonService>();
                Unbind<RecoveryDataService>();
                Unbind<RestoreDataService>();
                Unbind<ExportDataService>();
                Unbind<RecoverySourcesService>();
                Unbind<ConsoleUIConfigurationService>();
                Unbind<ScanningService>();
                Unbind<TrackingService>();
                Unbind<DiskScanService>();
                // Base unloading runs after the explicit unbinds have been requested.
                base.Unload();
            }
        }
    }    
