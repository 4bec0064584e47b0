using Ninject.Modules;

namespace ZALNETRO.RestoreLib.DIModules
{
    public class RestoreLibModule : NinjectModule
    {
        public override void Load()
        {
            // Singleton, so InitDeveloperMode, called once, applies to every consumer.
            Kernel.Bind<IRestoreDataProvider>().To<RestoreDataProvider>().InSingletonScope();
        }
    }
}
