using Ninject.Modules;
using MvvmDialogs;
using ZALNETRO.MVVM.Infrastructure;

namespace ZALNETRO.DeviceRecovery.DIModules
{
    public class ServicesModule : NinjectModule
    {
        public override void Load()
        {
            // With no scope set, ToMethod creates a new DialogService on every resolve.
            Kernel.Bind<IDialogService>()
                  .ToMethod(context => new DialogService(dialogTypeLocator: new DialogTypeLocator()));
        }

        public override void Unload()
        {
            Kernel.Unbind<IDialogService>();
            base.Unload();             
        }
    }
}
