/*
 * Binds the scanning service and the recovery and retrieval library wrappers to their interfaces
 * when Ninject loads this module.
 */
using ZALNETRO.RecoveryLibWrapper.Recovery;
using ZALNETRO.RecoveryLibWrapper.Retrieval;
using Ninject.Modules;

namespace ZALNETRO.Scanning.DIModules
{
  public class ScanningModule : NinjectModule
  {
    public override void Load()
    {
      // Singleton scope gives every consumer that resolves one of these interfaces the same
      // instance for the kernel's lifetime.
      this.Kernel.Bind<IScanning>().To<Scanning>().InSingletonScope();
      this.Kernel.Bind<IRecoveryLibrary>().To<RecoveryLibrary>().InSingletonScope();
      this.Kernel.Bind<IRetrievalLibrary>().To<RetrievalLibrary>().InSingletonScope();
    }

    public override void Unload()
    {
      this.Kernel.Unbind<Scanning>();
      this.Kernel.Unbind<RecoveryLibrary>();
      this.Kernel.Unbind<RetrievalLibrary>();
    }
  }
}
