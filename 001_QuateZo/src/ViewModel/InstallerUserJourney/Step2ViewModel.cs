using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using MvvmDialogs;
using Ninject.Extensions.Logging;
using ZALNETRO.DeviceRecovery.ViewModel.Tabs;
using ZALNETRO.ER01Installer.Utils;
using ZALNETRO.Tracking;
using ZALNETRO.UIComponents.Extensions;
using static QuateZo.ViewModel.InstallerUserJourney.InstallationViewModel;

namespace QuateZo.ViewModel.InstallerUserJourney
{
	/// <summary>
	/// Installs the files beside the installer into the chosen folder, creates the shortcut and registers the uninstaller.
	/// </summary>
	public sealed class Step2ViewModel : TabStepViewModelBase
	{
		private readonly IMixPanelAnalyticsApi _mixpanelAnalyticsApi;
		private readonly IDialogService _dialogService;
		private readonly InstallSoftware _installSoftware;

		public Step2ViewModel(ILogger logger, IMixPanelAnalyticsApi mixpanelAnalyticsApi, IDialogService dialogService, InstallSoftware installSoftware)
			: base(logger)
		{
			_mixpanelAnalyticsApi = mixpanelAnalyticsApi;
			_dialogService = dialogService;
			_installSoftware = installSoftware;
		}

		public TabViewModel ParentTabViewModel => (TabViewModel) ParentTab;

		public override async void OnStepEntered(object state)
		{
			var info = ParentTabViewModel.InstallationInfo;
			IsProcessing = true;
			await _mixpanelAnalyticsApi.PublishInstallStartedEvent();
			try
			{
				// Each stage is published before it runs, so after a failure InstallationStep
				// names the stage that failed.
				info.InstallationStep = InstallationStepEnum.CopyingFiles;
				// Runs off the UI thread and copies the files beside the running installer into
				// the chosen path.
				await Task.Run(() => _installSoftware.CopyFiles(AppDomain.CurrentDomain.BaseDirectory, info.InstallationPath));
				info.InstallationStep = InstallationStepEnum.CreatingShortcut;
				var shortcutLocation = _installSoftware.CreateShortcut(info.InstallationPath);
				info.InstallationStep = InstallationStepEnum.RegisteringUninstaller;
				// The uninstaller entry points at the installer's own exe, taken from its copy in
				// the install folder.
				_installSoftware.RegisterUninstaller(info.InstallationPath, shortcutLocation,
					Path.Combine(info.InstallationPath, Path.GetFileName(Assembly.GetEntryAssembly().Location)));
				// Once this is set, closing the window no longer asks for confirmation.
				info.InstallationStep = InstallationStepEnum.InstallerProcessComplete;
				IsStepCompleted = true;
				await _mixpanelAnalyticsApi.PublishInstallFinishedEvent();
			}
			catch (Exception ex)
			{
				_logger.ErrorException(ex.Message, ex);
				// Saved at once, so the failure stays in user.config beyond this run.
				Properties.Settings.Default.InstallationHasFailed = true;
				Properties.Settings.Default.Save();
				IsStepError = true;
				await _dialogService.ShowInstallerNotificationBoxAsync(_logger, this, ex.Message, true);
			}
			finally
			{
				IsProcessing = false;
			}
		}

		public override string StepName => "InstallationStep2";

		public override int Order
		{
			get { return 2; }
		}
	}
}
