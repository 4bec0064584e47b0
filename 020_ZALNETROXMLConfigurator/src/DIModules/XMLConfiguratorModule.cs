/*
 * Registers the providers with Ninject as singletons; the ProjectName app setting, read once at
 * load, picks IConfigurationProvider: "Recovery" binds ConfigurationProvider, "Eraser" binds
 * EraserConfigurationProvider, and any other value matches neither. The iTunes provider is bound
 * unconditionally.
 */
using System.Configuration;
using ZALNETRO.XMLConfigurator.iTunes;
using Ninject.Modules;

namespace ZALNETRO.XMLConfigurator.DIModules
{
    public class XMLConfiguratorModule : NinjectModule
    {
        public override void Load()
        {
            var projectName = ConfigurationManager.AppSettings["ProjectName"];
            // The comparison is case-sensitive, so "recovery" matches neither binding.
            this.Bind<IConfigurationProvider>().To<ConfigurationProvider>().When(request =>
             {
                return (projectName != null) && projectName == "Recovery";
             }).InSingletonScope();

            this.Bind<IConfigurationProvider>().To<EraserConfigurationProvider>().When(request =>
             {
                return (projectName != null) && projectName == "Eraser";
             }).InSingletonScope();

            this.Bind<IItunesConfigurationProvider>().To<ItunesConfigurationProvider>().InSingletonScope();
        }

        public override void Unload()
        {
            this.Unbind<ConfigurationProvider>();
            this.Unbind<EraserConfigurationProvider>();
            this.Unbind<ItunesConfigurationProvider>();
        }
    }
}
