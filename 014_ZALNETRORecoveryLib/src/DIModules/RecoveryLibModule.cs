/*
 * Registers the library's two providers with the Ninject kernel in singleton scope, so each
 * interface resolves to one shared instance per kernel.
 */
using Ninject.Modules;

namespace ZALNETRO.RecoveryLib.DIModules
{
    public class RecoveryLibModule : NinjectModule
    {
        public override void Load()
        {
            Kernel.Bind<IRecoveryDataProvider>().To<RecoveryDataProvider>().InSingletonScope();
            Kernel.Bind<IManifestProvider>().To<ManifestProvider>().InSingletonScope();
        }

        public override void Unload()
        {
            Kernel.Unbind<ManifestProvider>();
        }
    }
}
