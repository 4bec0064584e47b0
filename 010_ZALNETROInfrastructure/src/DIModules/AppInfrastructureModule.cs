using Ninject.Modules;
using ZALNETRO.Infrastructure.Settings;
using ZALNETRO.Infrastructure.Settings.EnigmaEraser;
using ZALNETRO.Infrastructure.Settings.EnigmaRecovery;
using ZALNETRO.Infrastructure.Utils;
using ZALNETRO.Utils;

namespace ZALNETRO.Infrastructure.DIModules
{
    public class AppInfrastructureModule : NinjectModule
    {
        public override void Load()
        {
            // Singletons: one settings object per product for the whole process; the type argument
            // keeps the Recovery and Eraser bindings apart.
            Bind<IRegistrySettings<EnigmaRecoveryRegistrySettings>>().To<EnigmaRecoveryRegistrySettings>().InSingletonScope();
            Bind<IRegistrySettings<EnigmaEraserRegistrySettings>>().To<EnigmaEraserRegistrySettings>().InSingletonScope();
            // Both generators call the same SoftwareUniqueIDUtils.GetUID; the type argument only
            // separates the bindings.
            Bind<ISoftwareUniqueIDGenerator<EnigmaRecoveryRegistrySettings>>().To<SoftwareUniqueIDGenerator<EnigmaRecoveryRegistrySettings>>().InSingletonScope();
            Bind<ISoftwareUniqueIDGenerator<EnigmaEraserRegistrySettings>>().To<SoftwareUniqueIDGenerator<EnigmaEraserRegistrySettings>>().InSingletonScope();
            // Read once from the user's folder: the file of this version, then values carried over
            // from an older version's file.
            Bind<ISoftwareSettings<EnigmaRecoverySettings>>().To<SoftwareSettings<EnigmaRecoverySettings>>().InSingletonScope()
                .OnActivation(s => { s.Init(FolderUtils.GetScansFolderForEnigmaRecovery().Parent); s.Upgrade(); });
        }
    }
}
