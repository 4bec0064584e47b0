using MvvmDialogs;
using Ninject.Modules;
using ZALNETRO.ER01Installer.Utils;
using ZALNETRO.ER01Installer.Utils.Interfaces;
using ZALNETRO.MVVM.Infrastructure;

namespace QuateZo.DIModules
{
	public class ServicesModule : NinjectModule
	{
		public override void Load()
		{
			Bind<IDialogService>().ToMethod(context => new DialogService(dialogTypeLocator: DialogTypeLocator.LocateDialogType));
			// Only this binding is shared; every other resolve here builds a new instance.
			Bind<IInstallationUtils>().ToMethod(context => new InstallationUtils()).InSingletonScope();
			Bind<IUninstallSoftware>().To<UninstallSoftware>();
			Bind<InstallSoftware>().ToSelf();
		}
	}
}
