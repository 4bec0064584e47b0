/*
 * Runs the installer's startup and shutdown. On startup it resets the saved run flags, reads the
 * command-line switches, initializes the base app with the Bootstrap kernel, picks a registry
 * settings service from the ProjectName app setting and seeds the language keys. It then stops if
 * another installer instance is detected, records whether the product is running, publishes an
 * install or uninstall analytics event and shows ShellView. On exit, in install mode, it reports
 * whether the installer closed before the final installation step. The saved Settings flags are
 * the state shared between startup, exit and the rest of the app.
 */
using GalaSoft.MvvmLight.Threading;
using CommonServiceLocator;
using ZALNETRO.Infrastructure.Settings;
using ZALNETRO.Infrastructure.Settings.EnigmaEraser;
using ZALNETRO.Infrastructure.Settings.EnigmaRecovery;
using ZALNETRO.Tracking;
using ZALNETRO.UIComponents.Controls;
using QuateZo.Properties;
using Settings = QuateZo.Properties.Settings;
using ZALNETRO.ER01Installer.Utils.Interfaces;
using QuateZo.ViewModel;
using QuateZo.ViewModel.InstallerUserJourney;
using System;
using System.Configuration;
using System.Windows;

namespace QuateZo
{
	public partial class App : BasicApp
	{
		protected override string LocalizationPrefix
		{
			get { return "pack://application:,,,/QuateZo;component/Resources/Localization/Lang."; }
		}

		static App()
		{
			DispatcherHelper.Initialize();
		}

		#region App Events

		#region Startup
		protected override void OnStartup(StartupEventArgs e)
		{
			//upgrade settings to last version, keep this first in startup the process
			Settings.Default.Upgrade();
			// Clears flags left over from a previous run, so each launch starts in install mode
			// unless a switch below changes it.
			Settings.Default.IsInstallationRequested = true;
			Settings.Default.IsSoftwareInstanceRunning = false;
			Settings.Default.IsUpdateRequested = false;
			Settings.Default.InstallationHasFailed = false;
			Settings.Default.Save();

			if (e.Args.Length > 0)
			{
				// Only the first recognized switch counts, because each branch breaks out of the
				// loop; with args "/update /uninstall" the update flag is set and installation
				// stays requested.
				for (int i = 0; i != e.Args.Length; ++i)
				{
					if (e.Args[i] == "/uninstall")
					{
						Settings.Default.IsInstallationRequested = false;
						Settings.Default.Save();
						break;
					}

					if (e.Args[i] == "/update")
					{
						Settings.Default.IsUpdateRequested = true;
						Settings.Default.Save();
						break;
					}
				}
			}
			
			InitBasicApp(Bootstrap.Instance.Kernel);

			// Declared dynamic so the same calls below work on whichever registry settings type is
			// chosen; those member calls bind at run time.
			dynamic registrySettings = null;
			var installFor = ConfigurationManager.AppSettings["ProjectName"];
			if (!string.IsNullOrEmpty(installFor))
            {
				if(installFor == "Recovery")
                {
					registrySettings = ServiceLocator.Current.GetInstance<IRegistrySettings<EnigmaRecoveryRegistrySettings>>();
                }
                else if (installFor == "Eraser")
                {
					registrySettings = ServiceLocator.Current.GetInstance<IRegistrySettings<EnigmaEraserRegistrySettings>>();
                }
                else
                {
					throw new ArgumentException("InstallationFor variable content is unknown and cannot be processed!");
                }
			}
			else
            {
				throw new ArgumentException("InstallationFor variable in app.config is null!");
			}

			// Writes en-US only when a key is missing, so a language already stored under HKCU is
			// kept.
			if (registrySettings.GetKeyValueHKCU(registrySettings.SoftwareDefaultLanguageKeyName) == null)
			{
				registrySettings.CreateOrUpdateHKCU(registrySettings.SoftwareDefaultLanguageKeyName, registrySettings.Settings, "en-US");
			}
			if (registrySettings.GetKeyValueHKCU(registrySettings.SoftwareSelectedLanguageKeyName) == null)
			{
				registrySettings.CreateOrUpdateHKCU(registrySettings.SoftwareSelectedLanguageKeyName, registrySettings.Settings, "en-US");
			}

            //Check if any installer is running
            Logger.Info("Check if any installer is running...");
            // This runs before base.OnStartup, so a second installer exits without creating the
            // shell window.
            if (CheckForRunningApp("F9867218-B9EF-4E67-9BC9-98DBC0AB3022"))
            {
                //an installation instance is running, shutdown.
				Logger.Info("An installation instance is already running...");
                Current.Shutdown();
				return;
            }

			Logger.Info("Check if the software is running...");
			if (CheckForRunningApp("38CB2F70-B546-4B8F-BD4D-F050DD33CE1E"))
            {
				Logger.Info("Software is running...");
				Settings.Default.IsSoftwareInstanceRunning = true;
				Settings.Default.Save();
			}

			base.OnStartup(e);
			var shell = ServiceLocator.Current.GetInstance<ShellView>();
			var mixPanelApi = ServiceLocator.Current.GetInstance<IMixPanelAnalyticsApi>();
			// IsInstallationRequested is false only after the /uninstall switch.
			if (!Settings.Default.IsInstallationRequested)
			{
				Logger.Info("Uninstallation is requested");
				mixPanelApi.PublishUninstallInitializedEvent();
			}
			else
			{
				Logger.Info("Installation is requested");
				var installationUtil = ServiceLocator.Current.GetInstance<IInstallationUtils>();
				mixPanelApi.PublishInstallInitializedEvent(Settings.Default.IsUpdateRequested, installationUtil.IsFirstRun());
			}
			Logger.Info("Opening Installer ShellView.");
			shell.ActivateAndShowWindow();
			MainWindow = shell;
		}
		#endregion
		
		protected override void OnExit(ExitEventArgs e)
		{
			var shellViewModel = ServiceLocator.Current.GetInstance<ShellViewModel>();
			var mixPanelApi = ServiceLocator.Current.GetInstance<IMixPanelAnalyticsApi>();

			if (Settings.Default.IsInstallationRequested)
			{

				// No close event is sent when the current tab has no InstallationInfo.
				var installViewModel = ((TabViewModel)shellViewModel.CurrentTab).InstallationInfo;
				if (installViewModel != null)
				{
					// Any step other than InstallerProcessComplete counts as an early close and
					// sends the step name.
					if (installViewModel.InstallationStep != InstallationViewModel.InstallationStepEnum.InstallerProcessComplete)
					{
						mixPanelApi.PublishInstallerCloseEvent(true, installViewModel.InstallationStep.ToString());
					}
					else
					{
						mixPanelApi.PublishInstallerCloseEvent(false, null);
					}
				}
			}
			base.OnExit(e);
		}
		#endregion	
	}
}
