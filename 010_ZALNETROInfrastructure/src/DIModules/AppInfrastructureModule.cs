using System;
using System.IO;
using Ninject.Modules;
using ZALNETRO.Infrastructure.Settings;
using ZALNETRO.Infrastructure.Settings.EnigmaEraser;
using ZALNETRO.Infrastructure.Settings.EnigmaRecovery;
using ZALNETRO.Infrastructure.Utils;

namespace ZALNETRO.Infrastructure.DIModules
{
    public class AppInfrastructureModule : NinjectModule
    {
        public override void Load()
        {
            Bind<IRegistrySettings<EnigmaRecoveryRegistrySettings>>().To<EnigmaRecoveryRegistrySettings>().InSingletonScope();
            Bind<IRegistrySettings<EnigmaEraserRegistrySettings>>().To<EnigmaEraserRegistrySettings>().InSingletonScope();
            Bind<ISoftwareUniqueIDGenerator<EnigmaRecoveryRegistrySettings>>().To<SoftwareUniqueIDGenerator<EnigmaRecoveryRegistrySettings>>().InSingletonScope();
            Bind<ISoftwareUniqueIDGenerator<EnigmaEraserRegistrySettings>>().To<SoftwareUniqueIDGenerator<EnigmaEraserRegistrySettings>>().InSingletonScope();
            // Read once from the user's folder: the file of this version, then values carried over
            // from an older version's file.
            var userFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Enigma Recovery", "ER01");
            Bind<ISoftwareSettings<EnigmaRecoverySettings>>().To<SoftwareSettings<EnigmaRecoverySettings>>().InSingletonScope()
                .OnActivation(s => { s.Init(Directory.CreateDirectory(userFolder)); s.Upgrade(); });
        }
    }
}
