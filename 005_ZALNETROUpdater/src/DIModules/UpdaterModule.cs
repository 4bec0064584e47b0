/*
 * Registers UpdateService as the one shared IUpdateService instance, so every consumer sees the
 * same URLs, event subscribers and IsAboutToUpdate flag.
 */
using ZALNETRO;
using Ninject.Extensions.Logging;
using Ninject.Modules;


namespace ZALNETRO.Updater.DIModules
{
	public class UpdaterModule : NinjectModule
    {
		public override void Load()
		{
            Bind<IUpdateService>().To<UpdateService>().InSingletonScope();
		}

		public override void Unload()
		{
            Unbind<UpdateService>();
		}
	}
}
