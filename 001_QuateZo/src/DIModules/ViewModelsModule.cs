using Ninject.Modules;
using QuateZo.ViewModel;
using ZALNETRO.DeviceRecovery.ViewModel.Tabs;
using Install = QuateZo.ViewModel.InstallerUserJourney;
using Uninstall = ZALNETRO.ER01Installer.ViewModel.UninstallerUserJourney;

namespace QuateZo.DIModules
{
	public class ViewModelsModule : NinjectModule
	{
		public override void Load()
		{
			Bind<ShellViewModel>().ToSelf().InSingletonScope();

			Bind<Install.TabViewModel>().ToSelf().InSingletonScope();
			// Install.TabViewModel takes every step named "InstallationUserJourney" and sorts them
			// by Order, so the order of these bindings does not matter.
			Bind<TabStepViewModelBase>().To<Install.Step1ViewModel>().InSingletonScope().Named("InstallationUserJourney");
			Bind<TabStepViewModelBase>().To<Install.Step2ViewModel>().InSingletonScope().Named("InstallationUserJourney");

			Bind<Uninstall.TabViewModel>().ToSelf().InSingletonScope();
			Bind<TabStepViewModelBase>().To<Uninstall.Step1ViewModel>().InSingletonScope().Named("UnInstallationUserJourney");
		}
	}
}
