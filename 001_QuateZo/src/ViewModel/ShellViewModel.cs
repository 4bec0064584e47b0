using System.Threading.Tasks;
using System.Windows;
using MvvmDialogs;
using Ninject.Extensions.Logging;
using QuateZo.Properties;
using QuateZo.ViewModel.InstallerUserJourney;
using ZALNETRO.DeviceRecovery.ViewModel.Tabs;
using ZALNETRO.ER01Installer.ViewModel.Popups;
using ZALNETRO.MVVM.Infrastructure;
using ZALNETRO.MVVM.ViewModel;
using ZALNETRO.UIComponents.Extensions;
using UninstallTabViewModel = ZALNETRO.ER01Installer.ViewModel.UninstallerUserJourney.TabViewModel;
using UninstallStep1ViewModel = ZALNETRO.ER01Installer.ViewModel.UninstallerUserJourney.Step1ViewModel;

namespace QuateZo.ViewModel
{
	/// <summary>
	/// The installer window: the install journey, or 009's uninstall journey when the installer runs with /uninstall.
	/// </summary>
	public class ShellViewModel : CommonViewModel, IClosing
	{
		private readonly IDialogService _dialogService;

		public ShellViewModel(ILogger logger, IDialogService dialogService, TabViewModel installTab, UninstallTabViewModel uninstallTab) : base(logger)
		{
			_dialogService = dialogService;
			// The tab is chosen once, at construction; a setting changed later does not switch it.
			CurrentTab = Settings.Default.IsInstallationRequested ? (TabWithStepsViewModelBase) installTab : uninstallTab;
		}

		public TabWithStepsViewModelBase CurrentTab { get; }

		protected override async Task ExecuteOnLoad()
		{
			// Steps are set up before any popup, so the uninstall below can read CurrentStep.
			CurrentTab.InitSteps();
			if (Settings.Default.IsSoftwareInstanceRunning)
				await _dialogService.ShowDialogAsync(this, new SoftwareRunningInstancePopupViewModel(_logger));
			if (Settings.Default.IsInstallationRequested)
				return;
			// Uninstall journey: when confirmed, the first step's Uninstall runs. When declined or
			// dismissed (null), the app shuts down.
			if (await _dialogService.ShowDialogAsync(this, new ConfirmUninstallPopupViewModel(_logger)) == true)
				await ((UninstallStep1ViewModel) CurrentTab.CurrentStep).Uninstall();
			else
				Application.Current.Shutdown();
		}

		/// <summary>Closing before the install has completed asks first.</summary>
		public bool OnClosing()
		{
			var info = (CurrentTab as TabViewModel)?.InstallationInfo;
			// The uninstall tab (info is null) and a finished install close without asking.
			if (info == null || info.InstallationStep == InstallationViewModel.InstallationStepEnum.InstallerProcessComplete)
				return true;
			return _dialogService.ShowDialog(this, new CloseWindowConfirmationPopupViewModel(_logger)) == true;
		}
	}
}
