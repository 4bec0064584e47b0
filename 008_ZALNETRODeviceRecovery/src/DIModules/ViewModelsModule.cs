using Ninject;
using Ninject.Modules;
using ZALNETRO.DeviceRecovery.ViewModel;
using ZALNETRO.DeviceRecovery.ViewModel.ExportRestore;
using ZALNETRO.DeviceRecovery.ViewModel.Popups;
using ZALNETRO.DeviceRecovery.ViewModel.Popups.Settings;
using ZALNETRO.DeviceRecovery.ViewModel.ScanResults;
using ZALNETRO.DeviceRecovery.ViewModel.Tabs;
using ZALNETRO.MVVM.ViewModel;
using ConfigurationViewModel = ZALNETRO.DeviceRecovery.ViewModel.ConfigurationViewModel;
using Ios = ZALNETRO.DeviceRecovery.ViewModel.Tabs.RecoverFromIos;
using IosBackup = ZALNETRO.DeviceRecovery.ViewModel.Tabs.RecoverFromIosBackup;
using IncBackup = ZALNETRO.DeviceRecovery.ViewModel.Tabs.RecoverFromIncrementalBackup;
using SavedScan = ZALNETRO.DeviceRecovery.ViewModel.Tabs.OpenSavedScan;
using ExportAndRestore = ZALNETRO.DeviceRecovery.ViewModel.Popups.ExportAndRestore;

namespace ZALNETRO.DeviceRecovery.DIModules
{
    /// <summary>
    /// Binds what the view models resolve. The tabs are singletons; their steps are transient, so each tab
    /// that asks for a step group (RecoverFromIos and RecoverFromIncrementalBackup both ask for "IosStep")
    /// owns its own steps. The iCloud tab and login popup are not bound: the shell does not list them.
    /// </summary>
    public class ViewModelsModule : NinjectModule
    {
        public override void Load()
        {
            Bind<ShellViewModel>().ToSelf().InSingletonScope();
            Bind<RecoveryStateViewModel>().ToSelf().InSingletonScope();
            // The alias picks the ConfigurationViewModel of the ViewModel namespace.
            Bind<ConfigurationViewModel>().ToSelf().InSingletonScope();
            Bind<LicenseInfoViewModel>().ToSelf().InSingletonScope();
            // Delegates to the singleton, so the interface and the class resolve to the same
            // instance.
            Bind<ILicenseInfoViewModel>().ToMethod(ctx => ctx.Kernel.Get<LicenseInfoViewModel>());
            // A new results view model on each resolve.
            Bind<IScanResultsViewModel>().To<ScanResultsViewModel>().InTransientScope();

            // Step 2 of the export/restore popup resolves these again on each command: one of each.
            Bind<ExportPopupViewModel>().ToSelf().InSingletonScope();
            Bind<PrintToPdfPopupViewModel>().ToSelf().InSingletonScope();
            Bind<RestorePopupViewModel>().ToSelf().InSingletonScope();

            // Tabs: the shell's four, then the settings popup's.
            Bind<TabWithStepsViewModelBase>().To<Ios.TabViewModel>().InSingletonScope();
            Bind<TabWithStepsViewModelBase>().To<IosBackup.TabViewModel>().InSingletonScope();
            Bind<TabWithStepsViewModelBase>().To<IncBackup.TabViewModel>().InSingletonScope();
            Bind<TabWithStepsViewModelBase>().To<SavedScan.TabViewModel>().InSingletonScope();
            Bind<TabWithStepsViewModelBase>().To<SettingsTabViewModel>().InSingletonScope();

            // Each step group is a name. A request for TabStepViewModelBase filtered by that name
            // yields one new instance of every step bound under it.
            Step<Ios.Step1ViewModel>("IosStep");
            Step<Ios.Step2ViewModel>("IosStep");
            Step<Ios.Step3ViewModel>("IosStep");
            Step<Ios.Step4ViewModel>("IosStep");
            Step<Ios.Step5ViewModel>("IosStep");
            Step<IosBackup.Step1ViewModel>("IosBackupStep");
            Step<IosBackup.Step2ViewModel>("IosBackupStep");
            Step<IosBackup.Step3ViewModel>("IosBackupStep");
            Step<IosBackup.Step4ViewModel>("IosBackupStep");
            Step<SavedScan.Step1ViewModel>("IosSavedScanStep");
            Step<SavedScan.Step2ViewModel>("IosSavedScanStep");
            // The same two step types serve three groups. Each name is its own binding, so every
            // group resolve builds its own pair.
            foreach (var name in new[] { "ExportAndRestoreStepDevice", "ExportAndRestoreStepiTunesBackup", "ExportAndRestoreStepOpenSavedScan" })
            {
                Step<ExportAndRestore.Step1ViewModel>(name);
                Step<ExportAndRestore.Step2ViewModel>(name);
            }
            Step<SettingsPopupViewModel>("SettingsStep");
            Step<RemoveIncrementalBackupsViewModel>("SettingsStep");
            Step<ActivationPopupViewModel>("SettingsStep");
            Step<UpgradePopupViewModel>("SettingsStep");
            Step<UpdatePopupViewModel>("SettingsStep");

            // Popups (ViewModelLocator and the shell): a new one each time.
            Bind<DeviceCountExceededPopupViewModel>().ToSelf();
            Bind<NewDevicePromptPopupViewModel>().ToSelf();
            Bind<DeleteScanConfirmationPopupViewModel>().ToSelf();
            Bind<StopScanConfirmationPopupViewModel>().ToSelf();
            Bind<CloseWindowConfirmationPopupViewModel>().ToSelf();
            Bind<CancelConfirmationPopupViewModel>().ToSelf();
            Bind<CancelExportConfirmationPopupViewModel>().ToSelf();
            Bind<CancelRestoreConfirmationPopupViewModel>().ToSelf();
            Bind<AdvancedSearchPopupViewModel>().ToSelf();
            Bind<ConnectiOSTroubleshootPopupViewModel>().ToSelf();
            // This type is also a settings step above. Resolving the class itself uses this
            // binding, so the popup never shares an instance with the settings tab's step.
            Bind<ActivationPopupViewModel>().ToSelf();
            Bind<UpgradePopupViewModel>().ToSelf();
            Bind<DiscountPopupViewModel>().ToSelf();
            Bind<UpdatePopupViewModel>().ToSelf();
            Bind<NoDataFoundPopupViewModel>().ToSelf();
            Bind<ScanCompletedPopupViewModel>().ToSelf();
            Bind<ScanCompletedFirstRunPopupViewModel>().ToSelf();
            Bind<PopupWithStepsViewModel>().ToSelf();
            Bind<NotEnoughFreeSpacePopupViewModel>().ToSelf();
            Bind<DeviceGeneralExceptionHandlingPopupViewModel>().ToSelf();
            Bind<UnlockContentPopupViewModel>().ToSelf();
            Bind<ForceUpdatePopupViewModel>().ToSelf();
            Bind<RestartSoftwareConfirmationPopupViewModel>().ToSelf();
            Bind<ItunesVersionOutOfDateViewModel>().ToSelf();
            Bind<TurnOnFlightModePopupViewModel>().ToSelf();
            Bind<NoUpdateAvailablePopupViewModel>().ToSelf();
            Bind<WhatsIsIncrementalBackupViewModel>().ToSelf();
            Bind<EncryptedDeviceNotCompatibleWithIncBackupViewModel>().ToSelf();
            Bind<GoBackHomeConfirmationPopupViewModel>().ToSelf();
            Bind<NotEnoughFreeSpaceForExportPopupViewModel>().ToSelf();
        }

        /// <summary>
        /// Transient and named. Two Step calls with one name add two bindings to that group; the
        /// same type under two names makes two independent bindings.
        /// </summary>
        private void Step<T>(string name) where T : TabStepViewModelBase => Bind<TabStepViewModelBase>().To<T>().InTransientScope().Named(name);
    }
}
