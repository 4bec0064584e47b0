/*
 * Binds the dialog service and the device compatibility provider into the Ninject kernel on load,
 * and removes both bindings again on unload.
 */
using Ninject.Modules;
using MvvmDialogs;
using ZALNETRO.MVVM.Infrastructure;
using ZALNETRO.DeviceCompatibilityConfigurator;

namespace ZALNETRO.DeviceRecovery.DIModules
{
    public class ServicesModule : NinjectModule
    {
        public override void Load()
        {
            // With no scope given, Ninject runs this lambda on every resolution, so each consumer
            // gets a new DialogService and locator.
            Kernel.Bind<IDialogService>()
                  .ToMethod(context => new DialogService(dialogTypeLocator: new DialogTypeLocator()));
            // The USB detector's device compatibility table (022), which no module of its own binds.
            Kernel.Bind<IDeviceCompatibilityProvider>().To<DeviceCompatibilityProvider>().InSingletonScope();
        }

        public override void Unload()
        {
            Kernel.Unbind<IDialogService>();
            Kernel.Unbind<IDeviceCompatibilityProvider>();
            base.Unload();             
        }
    }
}
