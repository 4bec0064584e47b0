/*
 * Runs the main window of a device recovery app. It holds the four recovery tabs and tracks the
 * current one. It turns messenger messages, USB plug events, license updates and update-service
 * events into bindable flags that open popups and show or hide the step bar, bottom bar and main
 * menu. The constructor wires every subscription and fills Tabs on the UI dispatcher.
 * ExecuteOnLoad then runs startup in order: emergency update check, activation or update check,
 * free-space check, configuration load and license status check. Tab switches all go through the
 * CurrentTab setter, and OnClosing decides whether the window may close.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using CommonServiceLocator;
using GalaSoft.MvvmLight.CommandWpf;
using ZALNETRO.AppleDevice.DeviceDetector;
using ZALNETRO.AppleDevice.Itunes;
using ZALNETRO.DeviceLicenseManagement;
using ZALNETRO.DeviceLicenseManagement.Utils;
using ZALNETRO.DeviceRecovery.Messages;
using ZALNETRO.DeviceRecovery.Utils;
using ZALNETRO.Enums;
using ZALNETRO.Infrastructure;
using ZALNETRO.Infrastructure.Data;
using ZALNETRO.Infrastructure.Settings;
using ZALNETRO.Infrastructure.Settings.EnigmaRecovery;
using ZALNETRO.MVVM.Infrastructure;
using ZALNETRO.MVVM.Messages;
using ZALNETRO.MVVM.ViewModel;
using ZALNETRO.RecoveryLib;
using ZALNETRO.RecoveryLib.Data;
using ZALNETRO.UIComponents;
using ZALNETRO.UIComponents.Controls;
using ZALNETRO.UIComponents.Extensions;
using ZALNETRO.XMLConfigurator;
using ZALNETRO.XMLConfigurator.Models;
using ZALNETRO.Updater;
using ZALNETRO.Updater.Models;
using Ninject.Extensions.Logging;
using MvvmDialogs;
using System.Configuration;
using System.Diagnostics;
using ZALNETRO.DeviceRecovery.ViewModel.Popups;
using MVVMCommonViewModel = ZALNETRO.MVVM.ViewModel.CommonViewModel;
using ZALNETRO.DeviceRecovery;
using ZALNETRO.DeviceRecovery.ViewModel.Tabs;
using ZALNETRO.DeviceRecovery.ViewModel.ScanResults;
using OpenSavedScan = ZALNETRO.DeviceRecovery.ViewModel.Tabs.OpenSavedScan;
using RecoverFromIos = ZALNETRO.DeviceRecovery.ViewModel.Tabs.RecoverFromIos;
using RecoverFromIosBackup = ZALNETRO.DeviceRecovery.ViewModel.Tabs.RecoverFromIosBackup;
using RecoverFromIncrementalBackup = ZALNETRO.DeviceRecovery.ViewModel.Tabs.RecoverFromIncrementalBackup;
using ZALNETRO.Enums.RecoveryLibWrapper;
using ZALNETRO.Tracking;
using ZALNETRO.Utils;

namespace ZALNETRO.DeviceRecovery.ViewModel { 
    /// <summary>
    /// Implements IClosing, so window closing is routed through OnClosing. Set, MessengerInstance,
    /// _logger, GetLocalizedString and ExecuteOnLoad come from the inherited common view model.
    /// </summary>
    public class ShellViewModel : MVVMCommonViewModel, IClosing
    {
        #region Members
        /// <summary>
        /// Injected collaborators are assigned once in the constructor and kept for the window's
        /// lifetime.
        /// </summary>
        private readonly ConfigurationViewModel _configurationViewModel;
        private readonly RecoveryStateViewModel _recoveryStateViewModel;
        private readonly IUpdateService _updateService;
        private readonly IDialogService _dialogService;
        private readonly IMixPanelAnalyticsApi _mixPanelAnalyticsApi;
        /// <summary>
        /// Settings object shared by the constructor, the license handler, the update handler and
        /// OnClosing. Every change made to it in this class is followed by Save.
        /// </summary>
        private readonly ISoftwareSettings<EnigmaRecoverySettings> _enigmaRecoverySoftwareSettings;
        /// <summary>
        /// Registry settings whose buy-now-clicked key is reset to false at construction and read
        /// back in OnClosing.
        /// </summary>
        private readonly IRegistrySettings<EnigmaRecoveryRegistrySettings> _userRegistrySettings;
        /// <summary>
        /// Backing fields for the popup flags the view binds to. Most of them are only ever set to
        /// true in this class; IsUpdatePopupShown can also be set to false by the update handler.
        /// </summary>
        private bool _isActivationPopupShown;
        private bool _isActivationPopupForRestricationCodeShown;
        private bool _isUpgradePopupShown;
        private bool _isUpdatePopupShown;
        private bool _isSettingsPopupShown;
        private bool _isForceUpdatePopupShown;
        private bool _areStepsVisible;
        private bool _isBottomBarVisible;
        /// <summary>
        /// Driven by DownloadOrDeviceBackupProgressMessage. ConfirmExitScanResultCommand and
        /// OnClosing read it to decide whether a device backup must be cancelled or counts as busy
        /// work.
        /// </summary>
        private bool _isDeviceBackupInProgress;
        private bool _isNoMessageFoundOnFirstRunShown;
        private bool _isNoDataFoundPopupShown;
        private bool _isScanCompletedPopupShown;
        private bool _isScanCompletedFirstRunPopupShown;
        private bool _areTabItemsEnabled;
        /// <summary>
        /// Set from ScanCompletedMessage and reset to false by GoToFirstTab. OnClosing treats false
        /// as the software still being busy.
        /// </summary>
        private bool _isScanCompleted;
        /// <summary>
        /// Changed only through its public property from outside this class. It gates the no-data
        /// popup, the USB plug-out reset and the device registration after a license update.
        /// </summary>
        private bool _isStartingPopulatingScanResult;
        private bool _isBackupDecryptionPopupShown;
        /// <summary>
        /// True only while CancelScanning is being awaited in ConfirmExitScanResultCommand.
        /// _isScanStopping plays the same role for StopScanning in ConfirmStopTaskCommand.
        /// </summary>
        private bool _isScanCancelling;
        private bool _isScanStopping;
        /// <summary>
        /// Null while the main menu is shown; GoHomeCommand and ExecuteOnLoad both set it that way.
        /// </summary>
        private TabWithStepsViewModelBase _currentTab;
        private WindowState _shellState;
        /// <summary>
        /// Each ICommand backing field is filled on the first get by the ?? pattern. Later reads
        /// therefore return the same command instance.
        /// </summary>
        private ICommand _activateCommand;
        private ICommand _confirmExitBackupDecryptionPopupCommand;
        private ICommand _confirmExitGeneralExceptionHandlingCommand;
        private ICommand _backCommand;
        /// <summary>
        /// Read by the CurrentTab setter to refuse the saved-scan tab. It is refreshed from disk by
        /// GoToFirstTab, GoHomeCommand, ExecuteOnLoad and the constructor.
        /// </summary>
        private bool _isOpensSaveScanAvailable;

        /// <summary>
        /// Starts true so that the no-data branch of the HasData setter cannot fire before a scan
        /// has reported its result.
        /// </summary>
        private bool _hasData = true;
        private bool _areBackupsAvailable;
        private bool _isTrialForStepControl;

        private bool _isMainMenuDisplayed;
        private bool _isStepBarVisible;
        private int _numberOfVisibleSteps;
        private ICommand _openHelpOnCreateBackupWithItunesCommand;

        private bool _isWhatsIsIncrementalBackupPopupShown;

        private ICommand _confirmStopTaskCommand;
        private ICommand _cancelActionsAndGoBackToPreviousStepCommand;
        private ICommand _confirmExistScanResultCommand;
        private ICommand _exitScanResultCommand;

        //Confirm Cancel task
        private bool _isConfirmTaskCancelationPopupShown;
        private bool _isConfirmExitScanResultPopupShown;
        private ICommand _goToITunesCommand;
        private ICommand _goToIOSDeviceCommand;
        private ICommand _goToSavedScanCommand;
        private ICommand _goToIncBackupCommand;

        private bool _isDeleteScanResultPopupShown;
        private ICommand _confirmDeleteScanResultPopupCommand;
        private ICommand _closeBannerRecoveryQualityExplaination;
        private ICommand _emailUsCommand;
        #endregion

        #region Properties

        public int NumberOfVisibleSteps
        {
            get => _numberOfVisibleSteps;
            // MvvmLight's Set stores the value and raises PropertyChanged only when it differs
            // from the old one. The simple properties below all follow this pattern.
            set => Set(() => NumberOfVisibleSteps, ref _numberOfVisibleSteps, value);
        }

        public ConfigurationViewModel ConfigurationViewModel => _configurationViewModel;

        /// <summary>
        /// Lets the view show that a cancel is in progress while CancelScanning runs.
        /// </summary>
        public bool IsScanCancelling
        {
            get => _isScanCancelling;
            set => Set(() => IsScanCancelling, ref _isScanCancelling, value);
        }

        public bool IsScanStopping
        {
            get => _isScanStopping;
            set => Set(() => IsScanStopping, ref _isScanStopping, value);
        }

        /// <summary>
        /// Recomputed on every LicenseUpdated event: true only when the new mode is Trial.
        /// </summary>
        public bool IsTrialForStepControl
        {
            get => _isTrialForStepControl;
            set => Set(() => IsTrialForStepControl, ref _isTrialForStepControl, value);
        }

        public bool IsActivationPopupShown
        {
            get => _isActivationPopupShown;
            set => Set(() => IsActivationPopupShown, ref _isActivationPopupShown, value);
        }

        public bool IsActivationPopupForRestricationCodeShown
        {
            get => _isActivationPopupForRestricationCodeShown;
            set => Set(() => IsActivationPopupForRestricationCodeShown, ref _isActivationPopupForRestricationCodeShown, value);
        }

        public bool IsUpgradePopupShown
        {
            get { return _isUpgradePopupShown; }
            set { Set(() => IsUpgradePopupShown, ref _isUpgradePopupShown, value); }
        }

        public bool IsForceUpdatePopupShown
        {
            get { return _isForceUpdatePopupShown; }
            set { Set(() => IsForceUpdatePopupShown, ref _isForceUpdatePopupShown, value); }
        }

        public bool IsUpdatePopupShown
        {
            get { return _isUpdatePopupShown; }
            set { Set(() => IsUpdatePopupShown, ref _isUpdatePopupShown, value); }
        }

        public bool IsSettingsPopupShown
        {
            get { return _isSettingsPopupShown; }
            set { Set(() => IsSettingsPopupShown, ref _isSettingsPopupShown, value); }
        }

        public bool IsNoMessageFoundOnFirstRunShown
        {
            get => _isNoMessageFoundOnFirstRunShown;
            set => Set(() => IsNoMessageFoundOnFirstRunShown, ref _isNoMessageFoundOnFirstRunShown, value);
        }

        public bool IsNoDataFoundPopupShown
        {
            get => _isNoDataFoundPopupShown;
            set => Set(() => IsNoDataFoundPopupShown, ref _isNoDataFoundPopupShown, value); 
        }

        public bool IsScanCompletedPopupShown
        {
            get => _isScanCompletedPopupShown;
            set => Set(() => IsScanCompletedPopupShown, ref _isScanCompletedPopupShown, value);
        }

        public bool IsScanCompletedFirstRunPopupShown
        {
            get => _isScanCompletedFirstRunPopupShown;
            set => Set(() => IsScanCompletedFirstRunPopupShown, ref _isScanCompletedFirstRunPopupShown, value);
        }

        public bool IsMainMenuDisplayed
        {
            get => _isMainMenuDisplayed;
            set => Set(() => IsMainMenuDisplayed, ref _isMainMenuDisplayed, value); 
        }

        public bool IsStepBarVisible
        {
            get => _isStepBarVisible;
            set => Set(() => IsStepBarVisible, ref _isStepBarVisible, value);
        }

        /// <summary>
        /// Every tab switch passes through this setter. It applies the availability and trial
        /// guards, swaps the old tab's steps for the new tab's, and publishes a screen event for
        /// three step types.
        /// </summary>
        public TabWithStepsViewModelBase CurrentTab
        {
            get => _currentTab;
            set
            {
                // A refused assignment returns silently. The old tab stays current and no change
                // notification is raised, so GoToSavedScanCommand does nothing while no saved scan
                // is available.
                if(value is OpenSavedScan.TabViewModel && !IsOpenSaveScanAvailable)
                {
                    return;
                }

                // In trial mode the incremental-backup tab cannot be entered. Assignments to it
                // are dropped the same way.
                if (value is RecoverFromIncrementalBackup.TabViewModel && LicenseInfoViewModel.IsTrialMode)
                {
                    return;
                }

                // The old tab is captured before Set overwrites the field, because it still has to
                // be deinitialised after the switch.
                var tabToUnsubscribe = _currentTab;
                // Set is not checked for a change. Assigning the tab that is already current still
                // runs DeinitSteps, OnTabExited, InitSteps and OnTabEntered on that same tab,
                // which GoToFirstTab relies on.
                Set(() => CurrentTab, ref _currentTab, value);

                // Choosing a real tab hides the main menu. Assigning null leaves the flag alone,
                // so callers that go home set IsMainMenuDisplayed themselves.
                if(value != null && IsMainMenuDisplayed)
                {
                    IsMainMenuDisplayed = false;
                }

                // The old tab is exited fully before the new tab is initialised, so the two tabs'
                // step setups never overlap.
                tabToUnsubscribe?.DeinitSteps();
                tabToUnsubscribe?.OnTabExited();

                _currentTab?.InitSteps();
                _currentTab?.OnTabEntered();

                // The screen name is taken from the new tab's current step after InitSteps has
                // run. Only the three step types below produce an analytics event; any other step
                // sends none.
                string screenName = null;
                if (_currentTab?.CurrentStep is RecoverFromIos.Step2ViewModel)
                {
                    screenName = "iOSRecoverFromDevice";
                }
                else
                if (_currentTab?.CurrentStep is RecoverFromIosBackup.Step1ViewModel)
                {
                    screenName = "iOSRecoverFromBackup";
                }
                else
                if (_currentTab?.CurrentStep is OpenSavedScan.Step1ViewModel)
                {
                    screenName = "iOSRecoverFromSavedScan";
                }

                if (screenName != null)
                {
                    // The returned task is not awaited, so publishing does not delay the tab
                    // switch.
                    _mixPanelAnalyticsApi.PublishGUIControlEvent(default(ApplicationNames), screenName, "iOS", "clicked");
                }
            }
        }

        /// <summary>
        /// Found in the injected tabs by exact type, so it is null if no settings tab was
        /// registered. It is kept apart and never added to Tabs.
        /// </summary>
        public TabWithStepsViewModelBase TabsSettingsSteps { get; }

        /// <summary>
        /// Filled once in the constructor in a fixed order: device, backup, incremental backup,
        /// saved scan. Code that takes the first item gets the device tab.
        /// </summary>
        public ObservableCollection<TabWithStepsViewModelBase> Tabs { get; } = new ObservableCollection<TabWithStepsViewModelBase>();

        private IScanResultsViewModel _scanResults;
        /// <summary>
        /// Replaced by a freshly resolved instance on each StartScanMessage, so a scan never reuses
        /// the previous scan's results object.
        /// </summary>
        public IScanResultsViewModel ScanResults
        {
            get => _scanResults;
            set => Set(() => ScanResults, ref _scanResults, value);
        }

        public ICommand TitleBuyCommand { get; set; }

        public ICommand TitleHelpCommand { get; set; }

        public ICommand CogCommand { get; set; }

        public ICommand GoHomeCommand { get; set; }

        public bool IsBottomBarVisible
        {
            get => _isBottomBarVisible;
            set => Set(() => IsBottomBarVisible, ref _isBottomBarVisible, value);
        }

        public bool IsDeviceBackupInProgress
        {
            get => _isDeviceBackupInProgress;
            set => Set(() => IsDeviceBackupInProgress, ref _isDeviceBackupInProgress, value);
        }

        public bool IsScanCompleted
        {
            get => _isScanCompleted;
            set => Set(() => IsScanCompleted, ref _isScanCompleted, value);
        }

        /// <summary>
        /// Picks an end-of-scan popup whenever HasData is assigned, even when the value is
        /// unchanged. It depends on IsScanCompleted already being set, which the
        /// ScanCompletedMessage handler guarantees by setting that flag first.
        /// </summary>
        public bool HasData
        {
            get => _hasData;
            set
            {
                Set(() => HasData, ref _hasData, value);
                // Example: with HasData false and IsScanCompleted true, no popup appears unless
                // IsStartingPopulatingScanResult is true, in which case the no-data popup opens.
                if (!HasData && IsScanCompleted)
                {
                    if(!IsStartingPopulatingScanResult)
                    {
                        return;
                    }

                    IsNoDataFoundPopupShown = true;
                }
                else
                if (HasData && IsScanCompleted && !ScanResults.IsOpenSavedScanMode && !ScanResults.IsScanHasBeenStopedByUser)
                {
                    // Only trial users see a completion popup. On the first launch it is the
                    // first-run variant, later the plain one, and activated users see nothing.
                    if (_enigmaRecoverySoftwareSettings.Settings.IsFirstLaunch && LicenseInfoViewModel.IsTrialMode)
                    {
                        IsScanCompletedFirstRunPopupShown = true;
                    }
                    else
                    if (LicenseInfoViewModel.IsTrialMode)
                    {
                        IsScanCompletedPopupShown = true;
                    }
                }
            }
        }

        public bool AreTabItemsEnabled
        {
            get => _areTabItemsEnabled;
            set => Set(() => AreTabItemsEnabled, ref _areTabItemsEnabled, value);
        }

        public bool IsStartingPopulatingScanResult
        {
            get => _isStartingPopulatingScanResult;
            set => Set(() => IsStartingPopulatingScanResult, ref _isStartingPopulatingScanResult, value);
        }

        /// <summary>
        /// Read from the running App on every access rather than cached.
        /// </summary>
        public DeviceType DeviceType => ((App)Application.Current).DeviceType;

        public ILicenseInfoViewModel LicenseInfoViewModel { get; }

        /// <summary>
        /// The parameter names the screen the click came from, and null is reported as "Shell". The
        /// analytics event is awaited first. A trial opens the activation popup, an upgradable
        /// license opens the upgrade popup, and anything else does nothing further.
        /// </summary>
        public ICommand ActivateCommand => _activateCommand ?? (_activateCommand = new RelayCommand<object>(async param =>
        {
            var applicationName = DeviceType.GetAppName();
            if (param == null)
            {
                await _mixPanelAnalyticsApi.PublishGUIControlEvent(applicationName, "Shell", "Activate", "clicked");
            }
            else
            {
                await _mixPanelAnalyticsApi.PublishGUIControlEvent(applicationName, param.ToString(), "Activate", "clicked");
            }

            if (LicenseInfoViewModel.IsTrialMode)
            {
                MessengerInstance.Send(new GlobalOpenPopupMessage(GlobalOpenPopupMessage.PopupType.ActivationPopup));
            }
            else
            if (LicenseInfoViewModel.CanUpgrade)
            {
                MessengerInstance.Send(new GlobalOpenPopupMessage(GlobalOpenPopupMessage.PopupType.UpgradePopup));
            }
        }));

        /// <summary>
        /// Requires a current tab. It throws a NullReferenceException while the main menu is shown
        /// and CurrentTab is null.
        /// </summary>
        public ICommand BackCommand => _backCommand ?? (_backCommand = new RelayCommand(() =>
        {
            CurrentTab.StepBack(null);
        }));

        public bool IsOpenSaveScanAvailable
        {
            get => _isOpensSaveScanAvailable;
            set => Set(() => IsOpenSaveScanAvailable, ref _isOpensSaveScanAvailable, value);
        }

        public bool IsWhatsIsIncrementalBackupPopupShown
        {
            get => _isWhatsIsIncrementalBackupPopupShown;
            set => Set(() => IsWhatsIsIncrementalBackupPopupShown, ref _isWhatsIsIncrementalBackupPopupShown, value);
        }

        public bool IsConfirmExitScanResultPopupShown
        {
            get => _isConfirmExitScanResultPopupShown;
            set => Set(() => IsConfirmExitScanResultPopupShown, ref _isConfirmExitScanResultPopupShown, value);
        }

        public bool IsConfirmTaskCancelationPopupShown
        {
            get => _isConfirmTaskCancelationPopupShown;
            set => Set(() => IsConfirmTaskCancelationPopupShown, ref _isConfirmTaskCancelationPopupShown, value);
        }

        /// <summary>
        /// This command and ExitScanResultCommand only raise a confirmation flag. The real work
        /// happens in the DialogClosedEventArgs commands below once the popup closes.
        /// </summary>
        public ICommand CancelActionsAndGoBackToPreviousStepCommand => _cancelActionsAndGoBackToPreviousStepCommand ?? (_cancelActionsAndGoBackToPreviousStepCommand = new RelayCommand(() =>
        {
            IsConfirmExitScanResultPopupShown = true;
        }));

        /// <summary>
        /// Only an explicit true result stops anything; false or null results are ignored. The stop
        /// runs only if a scan is running, but the confirmation event is published whenever the
        /// user confirms.
        /// </summary>
        public ICommand ConfirmStopTaskCommand => _confirmStopTaskCommand ?? (_confirmStopTaskCommand = new RelayCommand<DialogClosedEventArgs>(async ee =>
        {
            if (ee.DialogResult == true)
            {
                if (ScanResults.IsScanRunning)
                {
                    IsScanStopping = true;
                    await ScanResults.StopScanning();
                    IsScanStopping = false;
                }
                await _mixPanelAnalyticsApi.PublishGUIControlEvent(DeviceType.GetAppName(), "Stop scan", "Confirmed", "clicked");
            }
        }));

        public ICommand ExitScanResultCommand => _exitScanResultCommand ?? (_exitScanResultCommand = new RelayCommand(async () =>
        {
            await _mixPanelAnalyticsApi.PublishGUIControlEvent(default(ApplicationNames), "Scan results", "New scan", "clicked");
            IsConfirmTaskCancelationPopupShown = true;
        }));

        /// <summary>
        /// On confirmation it cancels whichever task is active, then returns to the first step of
        /// the current tab. A device backup takes priority over a running scan.
        /// </summary>
        public ICommand ConfirmExitScanResultCommand => _confirmExistScanResultCommand ?? (_confirmExistScanResultCommand = new RelayCommand<DialogClosedEventArgs>(async ee =>
        {
            if (ee.DialogResult == true)
            {
                if (IsDeviceBackupInProgress)
                {
                    TabStepViewModelBase currentStepOfCurrentTab = null;
                    // The step to cancel is found by its literal StepName. If a step is renamed,
                    // the lookup yields null and no task is cancelled, although the progress
                    // message below is still sent.
                    if (_currentTab is RecoverFromIos.TabViewModel || _currentTab is RecoverFromIncrementalBackup.TabViewModel)
                    {
                        currentStepOfCurrentTab = _currentTab?.Steps.FirstOrDefault(x => x.StepName == "RecoverFromIosStep4");
                    }
                    else
                    if (_currentTab is RecoverFromIosBackup.TabViewModel)
                    {
                        currentStepOfCurrentTab = _currentTab?.Steps.FirstOrDefault(x => x.StepName == "RecoverFromIosBackupStep3");
                    }

                    if (currentStepOfCurrentTab != null)
                    {
                        await currentStepOfCurrentTab.OnStepCancelTask();
                    }

                    // This instance is itself registered for this message, so the broadcast also
                    // clears IsDeviceBackupInProgress here.
                    MessengerInstance.Send(new DownloadOrDeviceBackupProgressMessage(false));
                }
                else
                if (ScanResults.IsScanRunning)
                {
                    IsScanCancelling = true;
                    await ScanResults.CancelScanning();
                    IsScanCancelling = false;
                }
                await _mixPanelAnalyticsApi.PublishGUIControlEvent(DeviceType.GetAppName(), "Close scan result", "Confirmed", "clicked");
                GoToFirstTab();
            }
            else
            {
                await _mixPanelAnalyticsApi.PublishGUIControlEvent(DeviceType.GetAppName(), "Close scan result", "Canceled", "clicked");
            }
        }));

        /// <summary>
        /// Returns the current tab to its start and clears IsScanCompleted. CurrentTab must be
        /// non-null.
        /// </summary>
        public void GoToFirstTab()
        {
            // Refreshed first so that the setter's saved-scan guard sees the current state of the
            // disk. If the last saved scan was deleted, the reassignment below is refused and the
            // current tab is kept.
            IsOpenSaveScanAvailable = ScanUtils.IsASavedScanAvailable();

            CurrentTab.CurrentStep.EnsureAllStepsAreAllReset();
            // The tab is chosen from the current step's parent tab, compared by exact type. It is
            // reassigned to itself only to rerun the exit and enter calls. A null or unmatched
            // parent leaves CurrentTab unchanged, but IsScanCompleted is still reset.
            if(CurrentTab.CurrentStep.ParentTab?.GetType() == typeof(OpenSavedScan.TabViewModel))
            {
                CurrentTab = Tabs.First(x => x is OpenSavedScan.TabViewModel);
            }
            else
            if (CurrentTab.CurrentStep.ParentTab?.GetType() == typeof(RecoverFromIosBackup.TabViewModel))
            {
                CurrentTab = Tabs.First(x => x is RecoverFromIosBackup.TabViewModel);
            }
            else
            if (CurrentTab.CurrentStep.ParentTab?.GetType() == typeof(RecoverFromIos.TabViewModel))
            {
                CurrentTab = Tabs.First(x => x is RecoverFromIos.TabViewModel);
            }
            else
            if (CurrentTab.CurrentStep.ParentTab?.GetType() == typeof(RecoverFromIncrementalBackup.TabViewModel))
            {
                CurrentTab = Tabs.First(x => x is RecoverFromIncrementalBackup.TabViewModel);
            }
            IsScanCompleted = false;
        }

        /// <summary>
        /// First throws if Tabs lacks the type. The constructor adds all four tab types, so the
        /// four Go commands always find one, subject to the setter's guards.
        /// </summary>
        public ICommand GoToITunesCommand => _goToITunesCommand ?? (_goToITunesCommand = new RelayCommand(() =>
        {
            CurrentTab = Tabs.First(x => x is RecoverFromIosBackup.TabViewModel);
        }));

        public ICommand GoToIosDeviceCommand => _goToIOSDeviceCommand ?? (_goToIOSDeviceCommand = new RelayCommand(() =>
        {
            CurrentTab = Tabs.First(x => x is RecoverFromIos.TabViewModel);
        }));

        public ICommand GoToSavedScanCommand => _goToSavedScanCommand ?? (_goToSavedScanCommand = new RelayCommand(() =>
        {
            CurrentTab = Tabs.First(x => x is OpenSavedScan.TabViewModel);
        }));

        public ICommand GoToIncBackupCommand => _goToIncBackupCommand ?? (_goToIncBackupCommand = new RelayCommand(() =>
        {
            CurrentTab = Tabs.First(x => x is RecoverFromIncrementalBackup.TabViewModel);
        }));

        public bool IsDeleteScanResultPopupShown
        {
            get => _isDeleteScanResultPopupShown;
            set => Set(() => IsDeleteScanResultPopupShown, ref _isDeleteScanResultPopupShown, value);
        }

        /// <summary>
        /// Any result other than an explicit true, including a closed dialog with a null result,
        /// reports the delete as not done. A true result sends nothing from here.
        /// </summary>
        public ICommand ConfirmDeleteScanResultPopupCommand => _confirmDeleteScanResultPopupCommand ?? (_confirmDeleteScanResultPopupCommand = new RelayCommand<DialogClosedEventArgs>(args =>
        {
            if (!(args.DialogResult.HasValue && args.DialogResult.Value))
            {
                MessengerInstance.Send(new DeleteSavedScanMessage(false));
            }
        }));

        /// <summary>
        /// Computed from the settings, which the constructor resets to false, so the banner
        /// reappears at every start until it is closed.
        /// </summary>
        public bool IsBannerRecoveryQualityExplainationVisible => !_enigmaRecoverySoftwareSettings.Settings.IsRecoveryQualityExplainationDisplayedInSession;

        public ICommand CloseBannerRecoveryQualityExplaination => _closeBannerRecoveryQualityExplaination ?? (_closeBannerRecoveryQualityExplaination = new RelayCommand(() =>
        {
            _enigmaRecoverySoftwareSettings.Settings.IsRecoveryQualityExplainationDisplayedInSession = true;
            _enigmaRecoverySoftwareSettings.Save();
            // The property has no setter of its own, so the change is announced by hand after
            // saving.
            RaisePropertyChanged(() => IsBannerRecoveryQualityExplainationVisible);
        }));

        /// <summary>
        /// Failures from launching the default mail handler are swallowed, so the command never
        /// throws.
        /// </summary>
        public ICommand EmailUs => _emailUsCommand ?? (_emailUsCommand = new RelayCommand(() =>
        {
            try
            {
                Process.Start("mailto:support@vendor.example");
            }
            catch { }
        }));
      
        /// <summary>
        /// Routed through OpenInternetLinkMessage so that the connectivity check and the empty-URL
        /// check in that handler apply. The try covers only the Send.
        /// </summary>
        public ICommand OpenHelpOnCreateBackupWithItunes => _openHelpOnCreateBackupWithItunesCommand ?? (_openHelpOnCreateBackupWithItunesCommand = new RelayCommand(() =>
        {
            try
            {
                MessengerInstance.Send(new OpenInternetLinkMessage("https://help.vendor.example/en/articles/3331651-how-do-i-create-an-encrypted-itunes-backup-file"));
            }
            catch { }
        }));
        #endregion

        /// <summary>
        /// Wiring order: store services, reset per-session settings, create commands, register
        /// messenger handlers, fill Tabs, subscribe to USB, license, language, process and update
        /// events, then register the remaining handlers.
        /// </summary>
        public ShellViewModel(ILogger logger,
                              IEnumerable<TabWithStepsViewModelBase> tabs,
                              RecoveryStateViewModel recoveryStateViewModel,
                              IScanResultsViewModel scanResults,
                              ConfigurationViewModel configurationViewModel,
                              ILicenseInfoViewModel licenseInfoViewModel,
                              IDialogService dialogService,
                              IMixPanelAnalyticsApi mixPanelAnalyticsApi,
                              ITrackiTunesInteraction trackiTunesInteraction,
                              IUpdateService updateService,
                              IUsbDeviceDetector usbDeviceDetector,
                              ILicensing licensing,
                              IConfigurationProvider configurationProvider,
                              ISoftwareSettings<EnigmaRecoverySettings> enigmaRecoverySoftwareSettings,
                              IRegistrySettings<EnigmaRecoveryRegistrySettings> userRegistrySettings) : base(logger)
        {            
            _configurationViewModel = configurationViewModel;
            
            // services
            _recoveryStateViewModel = recoveryStateViewModel;
            _dialogService = dialogService;
            _mixPanelAnalyticsApi = mixPanelAnalyticsApi;
            _updateService = updateService;
            _enigmaRecoverySoftwareSettings = enigmaRecoverySoftwareSettings;
            _userRegistrySettings = userRegistrySettings;

            // create view models
            LicenseInfoViewModel = licenseInfoViewModel;
            // Exact type comparison, so a subclass of the settings tab would not be picked.
            TabsSettingsSteps = tabs.FirstOrDefault(x => x.GetType() == typeof(ZALNETRO.DeviceRecovery.ViewModel.Popups.Settings.SettingsTabViewModel));
            // The buy-now key and the two per-session flags are cleared on every start. Later
            // checks therefore only see what happened during the current run.
            _userRegistrySettings.CreateOrUpdateHKCU(_userRegistrySettings.Settings.BuyNowLinkClickedKeyName, false);
            _enigmaRecoverySoftwareSettings.Settings.HasPopupBeenDisplayedInSession = false;
            _enigmaRecoverySoftwareSettings.Settings.IsRecoveryQualityExplainationDisplayedInSession = false;
            _enigmaRecoverySoftwareSettings.Save();
            IsBottomBarVisible = false;
            AreTabItemsEnabled = true;

            // bind commands
            TitleHelpCommand = new RelayCommand(() =>
            {
                // Only iPhone device types get help. A missing IosSupport link returns without
                // opening anything.
                if (DeviceType == DeviceType.Iphone)
                {
                    var supportLink = ConfigurationViewModel.SupportLinks.FirstOrDefault(l => l.Type == SupportLinkType.IosSupport);
                    if (supportLink == null) return;
                    MessengerInstance.Send(new OpenInternetLinkMessage(supportLink.Link));
                }
            });

            CogCommand = new RelayCommand(() =>
            {
                MessengerInstance.Send(new OpenPopupMessage(OpenPopupMessage.PopupType.Settings));
            });

            // Only an explicit true result goes home. Setting CurrentTab to null deinitialises the
            // old tab. Because the setter does not touch the main menu on null, the flag is set
            // here, after the step and bottom bars are hidden through this class's own handler.
            GoHomeCommand = new RelayCommand(async () => 
            {
                var viewModel = new GoBackHomeConfirmationPopupViewModel(_logger);
                var result = await _dialogService.ShowDialogAsync(this, viewModel);
                if (result.HasValue && result.Value)
                {
                    CurrentTab = null;
                    MessengerInstance.Send(new ShowHideElementMessage(ShowHideElementMessage.ElementType.Steps, false));
                    MessengerInstance.Send(new ShowHideElementMessage(ShowHideElementMessage.ElementType.BottomBar, false));
                    IsOpenSaveScanAvailable = ScanUtils.IsASavedScanAvailable();
                    IsMainMenuDisplayed = true;
                }
            });

            #region MessengerRegistration

            // Each popup type only raises its flag or opens a dialog. Any type not listed throws
            // ArgumentOutOfRangeException.
            MessengerInstance.Register<OpenPopupMessage>(this, async m =>
            {
                switch (m.Type)
                {
                    case OpenPopupMessage.PopupType.Settings:
                        IsSettingsPopupShown = true;
                        break;
                    case OpenPopupMessage.PopupType.CheckAppUpdates:
                        IsUpdatePopupShown = true;
                        break;
                    case OpenPopupMessage.PopupType.ActivationDialog:
                        IsActivationPopupShown = true;
                        break;
                    case OpenPopupMessage.PopupType.ActivationDialogForRestrictionCode:
                        IsActivationPopupForRestricationCodeShown = true;
                        break;
                    case OpenPopupMessage.PopupType.GeneralExceptionDialog:
                        // A new exception popup is built for each message and carries that
                        // message's title and text.
                        var vm = new DeviceGeneralExceptionHandlingPopupViewModel(_logger);
                        vm.GeneralExceptionHandlingPopupExceptionTitle = m.Title;
                        vm.GeneralExceptionHandlingPopupExceptionMessage = m.Message;
                        await _dialogService.ShowDialogAsync(this, vm);
                        break;
                    case OpenPopupMessage.PopupType.NoInternetConnection:
                        // Re-sent as a GeneralExceptionDialog with localized texts and handled
                        // again by this same handler. So GlobalOpenPopupMessage NoConnectionPopup
                        // becomes NoInternetConnection, then the general exception dialog.
                        MessengerInstance.Send(new OpenPopupMessage(OpenPopupMessage.PopupType.GeneralExceptionDialog,
                                                                    GetLocalizedString("NoConnectionPopupTitleText"),
                                                                    GetLocalizedString("NoConnectionPopupText")));
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            });

            MessengerInstance.Register<ShowHideElementMessage>(this, m =>
            {
                switch (m.Type)
                {
                    case ShowHideElementMessage.ElementType.Steps:
                        IsStepBarVisible = m.IsVisibile;
                        break;
                    case ShowHideElementMessage.ElementType.BottomBar:
                        IsBottomBarVisible = m.IsVisibile;
                        break;
                    case ShowHideElementMessage.ElementType.TabItems:
                        // For TabItems the visibility value enables or disables the tabs rather
                        // than hiding them.
                        AreTabItemsEnabled = m.IsVisibile;
                        break;
                    case ShowHideElementMessage.ElementType.MainMenu:
                        IsMainMenuDisplayed = m.IsVisibile;
                        break;
                    default:
                        // The other elements belong to no shell view: nothing to show or hide.
                        break;
                }
            });

            // Saved scans of every source are searched. A known ScanId opens the saved-scan tab and
            // steps forward as its first step does; an unknown one changes nothing.
            MessengerInstance.Register<OpenScanResultsMessage>(this, async m =>
            {
                // Resolved through the service locator on each message. Scans are always listed
                // for iPhone, whatever DeviceType is.
                var service = ServiceLocator.Current.GetInstance<IManifestProvider>();
                var scanList = await service.ListSavedScansAsync(DeviceType.Iphone, BackupSource.FromAll);
                var scanResult = scanList.FirstOrDefault(scanDescription => scanDescription.ScanId == m.ScanId);
                if (scanResult != null)
                {
                    _recoveryStateViewModel.ScanDescription = scanResult;
                    CurrentTab = Tabs.First(x => x is OpenSavedScan.TabViewModel);
                    CurrentTab?.StepForward(new OpenSavedScan.BackupViewModel(_logger) { ScanDescription = scanResult });
                }
            });

            MessengerInstance.Register<GlobalOpenPopupMessage>(this, async m =>
            {
                switch (m.Type)
                {
                    case GlobalOpenPopupMessage.PopupType.ActivationPopup:
                        IsActivationPopupShown = true;
                        break;
                    case GlobalOpenPopupMessage.PopupType.NoConnectionPopup:
                        MessengerInstance.Send(new OpenPopupMessage(OpenPopupMessage.PopupType.NoInternetConnection));
                        break;
                    case GlobalOpenPopupMessage.PopupType.DeleteSavedScanPopup:
                        IsDeleteScanResultPopupShown = true;
                        break;
                    case GlobalOpenPopupMessage.PopupType.UpgradePopup:
                        IsUpgradePopupShown = true;
                        break;
                    case GlobalOpenPopupMessage.PopupType.ForceUpdatePopup:
                        IsForceUpdatePopupShown = true;
                        break;
                    case GlobalOpenPopupMessage.PopupType.HelpPopup:
                        // Reuses the title-bar help command, so the iPhone check and the
                        // missing-link check apply here too.
                        TitleHelpCommand.Execute(null);
                        break;
                    case GlobalOpenPopupMessage.PopupType.SameVersion:
                        // The no-update popup is resolved from the locator and awaited as a
                        // dialog.
                        await _dialogService.ShowDialogAsync(this, ServiceLocator.Current.GetInstance<NoUpdateAvailablePopupViewModel>());
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            });

            MessengerInstance.Register<RefreshAfterItunesHasBeenInstalled>(this, m =>
            {
                // Given the order in which Tabs is filled, this selects the device tab.
                CurrentTab = this.Tabs.FirstOrDefault();
            });

            MessengerInstance.Register<OpenInternetLinkMessage>(this, m =>
            {
                // Connectivity is checked before the URL. Offline, even an empty URL leads to the
                // no-connection popup; online, an empty URL is ignored.
                if (InternetHelper.IsInternetAvailable())
                {
                    if (string.IsNullOrEmpty(m.Url))
                    {
                        return;
                    }
                    try
                    {
                        // On .NET Framework, Process.Start with a URL opens it in the default
                        // handler. Any failure is swallowed.
                        Process.Start(m.Url);
                    }
                    catch { }
                }
                else
                {
                    MessengerInstance.Send(new GlobalOpenPopupMessage(GlobalOpenPopupMessage.PopupType.NoConnectionPopup));
                }
            });
            #endregion

            // Assigned after the handlers are registered. The HasData setter and the scan commands
            // need a non-null ScanResults.
            ScanResults = scanResults;

            // set default tab
            Application.Current.Dispatcher.Invoke(() =>
            {
                Tabs.Add(tabs.First(x => x is ZALNETRO.DeviceRecovery.ViewModel.Tabs.RecoverFromIos.TabViewModel));
                Tabs.Add(tabs.First(x => x is ZALNETRO.DeviceRecovery.ViewModel.Tabs.RecoverFromIosBackup.TabViewModel));
                Tabs.Add(tabs.First(x => x is ZALNETRO.DeviceRecovery.ViewModel.Tabs.RecoverFromIncrementalBackup.TabViewModel));
                Tabs.Add(tabs.First(x => x is ZALNETRO.DeviceRecovery.ViewModel.Tabs.OpenSavedScan.TabViewModel));
            });

            // On the first launch the saved-scan tab is disabled without checking the disk.
            if (_enigmaRecoverySoftwareSettings.Settings.IsFirstLaunch)
            {
                IsOpenSaveScanAvailable = false;
            }
            else
            {
                IsOpenSaveScanAvailable = ScanUtils.IsASavedScanAvailable();
            }

            MessengerInstance.Register<OpenBackupListMessage>(this, m =>
            {
                // The serial number is stored on the backup tab's first step before the switch. It
                // is therefore in place when that tab's InitSteps and OnTabEntered run.
                var itunesTabVM = this.Tabs.First(x => x.GetType() == typeof(RecoverFromIosBackup.TabViewModel));
                var step1vm = itunesTabVM.Steps.First();
                if (step1vm is ZALNETRO.DeviceRecovery.ViewModel.Tabs.RecoverFromIosBackup.Step1ViewModel step1vm1)
                    step1vm1.BackupDeviceSerialNumber = m.BackupDeviceSerialNumber;
                this.CurrentTab = itunesTabVM;
            });

            // Detection starts before the handlers below are attached.
            usbDeviceDetector.Start();
            // Only iPhone unplugs matter, and each one clears the lock-down flag. Example:
            // unplugged during device step four while that step is busy: the task is cancelled, a
            // disconnect event is published, and the tab is reset. If the step is idle, it resets
            // only when results are not being populated. Any other tab or step stays as it is.
            usbDeviceDetector.UsbDevicePluggedOut += EventHandlerHelper.SafeEventHandler<UsbDevicePluggedInOutEventArgs>(async (s, e) =>
            {
                if (e.Device.Type != DeviceType.Iphone)
                {
                    return;
                }
                ServiceLocator.Current.GetInstance<ITrackiTunesInteraction>().IsDeviceInLockDownState = false;

                if (_currentTab == null)
                {
                    return;
                }

                // Exact type comparison, so only the device tab reacts to an unplug.
                if (!_currentTab.GetType().Equals(typeof(RecoverFromIos.TabViewModel)))
                {
                    return;
                }

                if (_currentTab.CurrentStep.StepName == "RecoverFromIosStep4")
                {
                    if (_currentTab.CurrentStep.IsBusy)
                    {
                        await _currentTab.CurrentStep.OnStepCancelTask();
                        await _mixPanelAnalyticsApi.PublishPublishDeviceDisconnectedDuringBackupEvent();
                        GoToFirstTab();
                    }
                    else if (!IsStartingPopulatingScanResult)
                    {
                        GoToFirstTab();
                    }
                }
            });

            usbDeviceDetector.UsbDevicePluggedIn += EventHandlerHelper.SafeEventHandler<UsbDevicePluggedInOutEventArgs>((s, e) =>
            {
                if (e.Device.Type != DeviceType.Iphone)
                {
                    return;
                }

                // Mirrors the unplug handler: an iPhone plug-in sets the lock-down flag to true.
                ServiceLocator.Current.GetInstance<ITrackiTunesInteraction>().IsDeviceInLockDownState = true;
            });

            // Keeps the stored license mode in step with the licensing service. On a real license,
            // it finishes a pending scan's steps and registers the scanned device.
            LicenseInfoViewModel.LicenseUpdated += async (s, e) =>
            {
                IsTrialForStepControl = e.LicenseData.Mode == LicenseMode.Trial;

                _logger.Info("License updated: {0}", e.LicenseData.Mode);
                // Incremental backup is switched on only when leaving a stored Trial for a mode
                // other than Trial or the integer value -1. Example: stored Trial, new Activated
                // sets it to true. Stored Activated, new Activated leaves it unchanged.
                if (_enigmaRecoverySoftwareSettings.Settings.CL == LicenseMode.Trial || (int)e.LicenseData.Mode == -1)
                {
                    if (e.LicenseData.Mode != LicenseMode.Trial)
                    {
                        if ((int)e.LicenseData.Mode != -1)
                        {
                            _enigmaRecoverySoftwareSettings.Settings.IsIncrementalBackupActivated = true;
                        }
                    }
                }

                // The new mode is stored only after the comparison above, which needs the previous
                // value.
                _enigmaRecoverySoftwareSettings.Settings.CL = e.LicenseData.Mode;
                _enigmaRecoverySoftwareSettings.Save();

                // Trial and a mode whose integer value is -1 stop here, after the mode is saved.
                if (e.LicenseData.Mode == LicenseMode.Trial || (int)e.LicenseData.Mode == -1)
                {
                    return;
                }

                if (IsStartingPopulatingScanResult && IsScanCompleted)
                {
                    // After an upgrade while results are already on screen, every step of the
                    // current tab is marked completed.
                    _currentTab?.Steps.ForEach(x => { x.IsStepCompleted = true; });
                }

                if (IsStartingPopulatingScanResult)
                {
                    if (!string.IsNullOrEmpty(ScanResults.RecoveryState?.Device?.DeviceUniqueIdentifier))
                    {
                        try
                        {
                            // The device is registered under an identifier derived from its unique
                            // id, and only if it is not registered yet. Any failure is logged
                            // rather than thrown, so the license update itself still stands.
                            var hashedUserId = EncryptedDeviceUserId.Generate(ScanResults.RecoveryState.Device.DeviceUniqueIdentifier);
                            var isDeviceRegistered = await licensing.IsDeviceRegisteredAsync(hashedUserId);

                            if (!isDeviceRegistered)
                            {
                                await licensing.RegisterDeviceAsync(hashedUserId);
                            }
                        }
                        catch (Exception ex)
                        {
                            _logger.ErrorException(ex.Message, ex);
                        }
                    }
                }
            };

            ((BasicApp)Application.Current).LanguageChanged += (sender, args) =>
            {
                // Keeps the configuration's culture in step with the app-wide language.
                ConfigurationViewModel.SelectedCulture = args.NewLanguage;
            };

            trackiTunesInteraction.ItunesProcessHasBeenKilled += EventHandlerHelper.SafeEventHandler((s, e) =>
            {
                // Shown through the same GeneralExceptionDialog path as other errors, with
                // localized title and text.
                MessengerInstance.Send(new OpenPopupMessage(OpenPopupMessage.PopupType.GeneralExceptionDialog, 
                                                            GetLocalizedString("iTunesProcessBeenkilledGeneralExceptionHandlingPopupTitle"), 
                                                            GetLocalizedString("iTunesProcessBeenkilledGeneralExceptionHandlingPopup")));
            });

            // The base path and the appSettings value are joined with no separator, so the
            // configured path must end with one. A missing "updateurl" key formats as empty and
            // leaves just the path. Without a configuration (offline, nothing cached) no update is checked.
            var essentials = configurationProvider.Configuration?.Essentials;
            var updateUrl = essentials == null ? null : string.Format("{0}{1}", essentials.UpdatePath, ConfigurationManager.AppSettings["updateurl"]);
            var emergencyUpdateUrl = essentials == null ? null : string.Format("{0}{1}", essentials.EmergencyUpdatePath, ConfigurationManager.AppSettings["updateurl"]);
            updateService.Init(updateUrl, emergencyUpdateUrl);

            // When update checks are disabled, IsUpdatePopupShown keeps its current value and that
            // value is still reported. Example: checks are on and the offered version is newer
            // than the running assembly, so the popup opens and the TaskCompletionSource gets
            // true. TrySetResult does not throw if the task was already completed.
            updateService.AppUpdateAvailable += EventHandlerHelper.SafeEventHandler<AppUpdateAvailableEventArgs>((s, e) =>
            {
                if (_enigmaRecoverySoftwareSettings.Settings.CheckUpdate)
                {
                    IsUpdatePopupShown = AssemblyInfo.IsCurrentAssemblyOlderThan(e.VersionInfo.Version);
                }
                e.TCS.TrySetResult(IsUpdatePopupShown);
            });

            MessengerInstance.Register<DownloadOrDeviceBackupProgressMessage>(this, m =>
            {
                IsDeviceBackupInProgress = m.IsInProgress;
            });

            // IsScanCompleted is assigned first so that the HasData setter sees the completed
            // state. HasData is only touched for completed scans.
            MessengerInstance.Register<ScanCompletedMessage>(this, m =>
            {
                IsScanCompleted = m.IsScanCompleted;

                if(m.IsScanCompleted)
                {
                    HasData = m.HasData;
                }
            });

            MessengerInstance.Register<StartScanMessage>(this, m =>
            {
                if (m.Start)
                {
                    // A fresh results instance is resolved and bound to the current tab, and
                    // HasData is reset to true for the new scan.
                    ScanResults = ServiceLocator.Current.GetInstance<IScanResultsViewModel>();
                    ScanResults.Init(CurrentTab);
                    HasData = true;
                }
            });

            MessengerInstance.Register<StartDeviceBackupMessage>(this, async m =>
            {
                HasData = true;
                // Unlike StartScanMessage, this keeps the existing results instance and only
                // prepares it with the scan source and device OS version.
                await ScanResults.PreInit(m.ScanSource, m.DeviceOSVersion);
            });

            MessengerInstance.Register<GoBackToFirstStepOfTabMessage>(this, ms =>
            {
                GoToFirstTab();
            });

            MessengerInstance.Register<LicenseHasBeenUpdatedMessage>(this, m =>
            {
                if (m.HasSuccedeed)
                {
                    // A successful activation marks the license Activated and refreshes every
                    // scanned item. There is nothing to refresh if no results exist yet.
                    LicenseInfoViewModel.Mode = LicenseMode.Activated;
                    var results = ScanResults?.AllScannedItems;
                    if (results == null) return;
                    foreach (var scanResult in results)
                    {
                        scanResult.RefreshAfterActivation();
                    }
                }
            });

            MessengerInstance.Register<DeviceBackupExceptionMessage>(this, m =>
            {
                // Only NotEnoughSpace is handled. Other backup exception types are ignored,
                // and ShowDialog blocks until the popup closes.
                switch (m.DeviceBackupException)
                {
                    case DeviceBackupExceptionMessage.DeviceBackupExceptionType.NotEnoughSpace:
                        var vm = new NotEnoughFreeSpacePopupViewModel(_logger)
                        {
                            DriveName = m.HardDriveParitionName,
                            FreeSpaceRequired = m.Space,
                            FreeSpaceRequiredStr = m.SpaceNeededStr
                        };
                        // ShowDialog blocks until the popup closes.
                        _dialogService.ShowDialog(this, vm);
                        break;
                }
            });
        }        
                
        /// <summary>
        /// Startup sequence. It can end early in three ways: a forced update, a cancelled retail
        /// activation, or too little disk space; the last two shut the app down. Only when none of
        /// these happens are the configuration and license loaded.
        /// </summary>
        protected override async Task ExecuteOnLoad()
        {
            IsMainMenuDisplayed = true;
            CurrentTab = null;
            IsOpenSaveScanAvailable = ScanUtils.IsASavedScanAvailable();
            MessengerInstance.Send(new ShowHideElementMessage(ShowHideElementMessage.ElementType.Steps, false));
            MessengerInstance.Send(new ShowHideElementMessage(ShowHideElementMessage.ElementType.BottomBar, false));

            // Example: the emergency version "2.1" with a running assembly 2.0 compares below
            // zero, so the force-update popup opens and startup stops. An equal or newer assembly
            // continues.
            var emergencyVersion = await _updateService.CheckForEmergencyVersionAsync();
            if (emergencyVersion == null)
            {
                _logger.Info("No Emergency update available");
            }
            else
            {
                _logger.Info($"An Emergency update is available : V{emergencyVersion.Version}");
                if (!string.IsNullOrEmpty(emergencyVersion.Version))
                {
                    if (AssemblyInfo.Version.CompareTo(new Version(emergencyVersion.Version)) < 0)
                    {
                        _logger.Info("Call force update popup for download & installation");
                        this.MessengerInstance.Send(new GlobalOpenPopupMessage(GlobalOpenPopupMessage.PopupType.ForceUpdatePopup));
                        return;
                    }
                    _logger.Info("No need to force update");
                }
            }

            // A retail trial must pass the activation dialog, and a null result shuts the app
            // down. This path skips the regular update check, which otherwise runs only when
            // CheckUpdate is enabled.
            if (ConfigurationManager.AppSettings["ProductName"] == "Retail" && LicenseInfoViewModel.IsTrialMode)
            {
                var activationPopupVM = ServiceLocator.Current.GetInstance<ActivationPopupViewModel>();
                var result = await _dialogService.ShowDialogAsync(this, activationPopupVM);

                if (!result.HasValue)
                {
                    MessengerInstance.Send(new ShutdownMessage());
                    return;
                }
            }
            else
            if (_enigmaRecoverySoftwareSettings.Settings.CheckUpdate)
            {
                await _updateService.CheckForUpdates();
            }

            try
            {
                // The threshold is 200 * 1024 * 1024 = 209,715,200 bytes on the drive holding the
                // entry assembly. Below that, an error popup is shown and the app shuts down. If
                // the drive lookup throws, the check is skipped.
                var driveInfo = new DriveInfo(Path.GetPathRoot(Assembly.GetEntryAssembly().Location));
                if (driveInfo.AvailableFreeSpace < 200 * 1024 * 1024)
                {
                    var messagePopupViewModel = new ZALNETRO.UIComponents.Popups.MessagePopupViewModel(_logger)
                    {
                        ShowOkButton = true,
                        ShowErrorMark = true,
                        Title = (string)Application.Current.FindResource("GenericPopupDialogTitleRecovery"),
                        Message = GetLocalizedString("SoftwareCannotBeLaunchedBecauseOfNotEnoughFreespaceTitle"),
                    };

                    await _dialogService.ShowDialogAsync(this, messagePopupViewModel);
                    MessengerInstance.Send(new ShutdownMessage());
                    return;
                }
            }
            catch { }

            // The configuration must be loaded before its culture is set and before the license
            // view model is initialised.
            await _configurationViewModel.Init();
            _configurationViewModel.SelectedCulture = ((App)Application.Current).Language;

            // The license starts from the mode stored in settings. A thrown exception and a null
            // result both leave checkResult null, which falls back to Trial and shows the
            // no-connection popup.
            LicenseInfoViewModel.Init(_enigmaRecoverySoftwareSettings.Settings.CL, ConfigurationManager.AppSettings["ProductName"]);
            bool? checkResult = default(bool?);
            try
            {
                checkResult = await LicenseInfoViewModel.CheckStatusAsync();
            }
            catch (Exception ex)
            {
                _logger.Info("An error occured when trying to retrieve the license status of the software.");
                _logger.InfoException(ex.Message, ex);
            }
            if (!checkResult.HasValue)
            {
                LicenseInfoViewModel.Mode = LicenseMode.Trial;
                MessengerInstance.Send(new GlobalOpenPopupMessage(GlobalOpenPopupMessage.PopupType.NoConnectionPopup));
            }
        }

        /// <summary>
        /// Returns true to let the window close and false to keep it open. A trial may first get a
        /// discount popup; accepting it keeps the window open. The close confirmation follows, and
        /// only an explicit true closes.
        /// </summary>
        public bool OnClosing()
        {
            _logger.Info("Software is closing...");
            // is trial and not already clicked on buy now?
            if (LicenseInfoViewModel.Mode == LicenseMode.Trial &&
                !(ConfigurationManager.AppSettings["ProductName"] == "Telranix") &&
                !_enigmaRecoverySoftwareSettings.Settings.HasPopupBeenDisplayedInSession)
            {
                // has the user already clicked on buy now  from a popup?
                var hasBuyNowLinkBeenClickedBefore = _userRegistrySettings.GetKeyValueHKCU(_userRegistrySettings.Settings.BuyNowLinkClickedKeyName);
                // The discount popup is offered at most once per session: only for a trial outside
                // the "Telranix" product, and only if buy-now was clicked this run. An unparseable
                // registry value counts as not clicked.
                if (hasBuyNowLinkBeenClickedBefore != null)
                {
                    // The registry value is parsed from its string form. "True" or "true" counts
                    // as clicked; any other text fails to parse and leaves result false.
                    bool.TryParse(hasBuyNowLinkBeenClickedBefore.ToString(), out bool result);
                    if (result)
                    {
                        // The flag is saved before the popup is shown. A second close attempt in
                        // the same session therefore skips the discount popup, even if it was
                        // dismissed.
                        _enigmaRecoverySoftwareSettings.Settings.HasPopupBeenDisplayedInSession = true;
                        _enigmaRecoverySoftwareSettings.Save();

                        var discountPopupVM = new DiscountPopupViewModel(_logger, LicenseInfoViewModel, ConfigurationViewModel, _mixPanelAnalyticsApi);
                        var discountResult = _dialogService.ShowDialog(this, discountPopupVM);
                        if (discountResult.HasValue && discountResult.Value)
                        {
                            return false;
                        }
                    }
                }
            }

            var vm = new CloseWindowConfirmationPopupViewModel(_logger);
            // Busy means no completed scan or a running device backup. For example, closing from
            // the main menu before any scan counts as busy.
            vm.IsSoftwareBusyWhenClosedActionTriggered = !IsScanCompleted || IsDeviceBackupInProgress;
            var result2 = _dialogService.ShowDialog(this, vm);
            if (result2.HasValue && result2.Value)
            {
                // Listeners are told to cancel their work before true lets the window close.
                base.MessengerInstance.Send(new CancelOperationMessage(CancelOperationMessage.OperationType.DeviceRecoveryWindowClosed));
            }
            else
            {
                return false;
            }

            return true;
        }
    }
}
