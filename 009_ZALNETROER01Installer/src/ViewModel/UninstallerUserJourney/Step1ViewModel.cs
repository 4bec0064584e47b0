/*
 * Removes the installed software: Uninstall reads the install folder and shortcut paths from the
 * application's uninstall entry under HKEY_LOCAL_MACHINE, hands them with the per-user scans
 * folder to IUninstallSoftware for deletion, unregisters the uninstaller, opens the uninstall web
 * link and shuts the application down. Registry and browser failures are only logged, so the
 * deletion steps and the shutdown still run.
 */
using ZALNETRO.DeviceRecovery.ViewModel.Tabs;
using ZALNETRO.ER01Installer.Utils.Interfaces;
using ZALNETRO.ER01Installer.ViewModel;
using ZALNETRO.Tracking;
using Microsoft.Win32;
using Ninject.Extensions.Logging;
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows;

namespace ZALNETRO.ER01Installer.ViewModel.UninstallerUserJourney
{
	public sealed class Step1ViewModel : TabStepViewModelBase
	{
		private readonly IMixPanelAnalyticsApi _mixpanelAnalyticsApi;
		private readonly IUninstallSoftware _unInstallSoftware;
		private readonly IInstallationUtils _installationUtils;

		/// <summary>
		/// The current user's local application data folder joined with the scans folder name from
		/// IInstallationUtils; fixed at construction.
		/// </summary>
		private readonly string AppDataScansPath;

		public Step1ViewModel(ILogger logger, IMixPanelAnalyticsApi mixpanelAnalyticsApi, IInstallationUtils iInstallationUtils, IUninstallSoftware iUninstallSoftware) : base(logger)
		{
			_mixpanelAnalyticsApi = mixpanelAnalyticsApi;
			_installationUtils = iInstallationUtils;
			_unInstallSoftware = iUninstallSoftware;

			AppDataScansPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), _installationUtils.AppDataScansFolderName);
		}

		public async Task Uninstall()
		{
			string mainInstallLocationPath = null;
			string shortcutLocation = null;
			try
			{
				// Opened writable; without write access to HKEY_LOCAL_MACHINE the call throws, and
				// the outer catch logs it, leaving both paths null.
				using (RegistryKey uninstallerKey = Registry.LocalMachine.OpenSubKey
					(_installationUtils.UninstallDefaultRootKey, true))
				{
					if (uninstallerKey == null)
						throw new Exception("Uninstall registry key not found.");

					try
					{
						using (var subKey = uninstallerKey.OpenSubKey(string.Format(@"{0}", _installationUtils.AppId), true))
						{
							if (subKey == null)
								throw new Exception($"Unable to read uninstaller registry key '{_installationUtils.UninstallDefaultRootKey}\\{_installationUtils.AppId}'");

							var installLocation = subKey.GetValue("InstallLocation");
							if (installLocation != null)
								mainInstallLocationPath = installLocation.ToString();

							var uninstallerShortcutLocation = subKey.GetValue("ShortcutLocation");
							if (uninstallerShortcutLocation != null)
								shortcutLocation = uninstallerShortcutLocation.ToString();
						}
					}
					catch (Exception ex)
					{
						_logger.ErrorException(ex.Message, ex);
					}
				}
			}
			catch (Exception ex)
			{
				_logger.ErrorException(ex.Message, ex);
			}

			// Runs whatever happened above, so mainInstallLocationPath and shortcutLocation are
			// null whenever the key or a value could not be read.
			_unInstallSoftware.DeleteMainInstallationLocation(mainInstallLocationPath);
			_unInstallSoftware.DeleteUserScans(AppDataScansPath);
			_unInstallSoftware.DeleteShortcut(shortcutLocation);
			_unInstallSoftware.UnregisterUninstaller();

			try
			{
				// Opens the uninstall web link through the default shell handler; a failure is
				// only logged, so shutdown still happens.
				Process.Start(_installationUtils.UninstallWebLink);
			}
			catch(Exception ex)
			{
				_logger.ErrorException(ex.Message, ex);
			}

			Application.Current.Shutdown();
		}

		public override string StepName => "UninstallStep1";

		/// <summary>
		/// Fixed at 1, so GoToStepByOrder(1) selects this step and it sorts ahead of any uninstall
		/// step with a higher order.
		/// </summary>
		public override int Order
		{
			get { return 1; }
		}
	}
}
