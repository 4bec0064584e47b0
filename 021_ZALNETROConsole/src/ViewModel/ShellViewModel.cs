/*
 * Coordinates the console's main window: it holds the ordered tab list, the flags that open each
 * popup and the window state and visibility that decide whether a notice appears inside the window
 * or as a tray popup. The constructor subscribes to service callbacks, messenger messages, license
 * updates and language changes, then builds a tab list padded to five slots and selects the first
 * one. ExecuteOnLoad then initializes and checks the license, initializes configuration, registers
 * for callbacks, publishes build tracking data and finally starts advertising. Persisted settings
 * link the two halves: license updates write the mode and lifetime flag that ExecuteOnLoad reads
 * back on a later load.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using ZALNETRO.Enums;
using ZALNETRO.Infrastructure.Data;
using ZALNETRO.MVVM.Messages;
using ZALNETRO.MVVM.ViewModel;
using ZALNETRO.UIComponents.Controls;
using ZALNETRO.Utils;
using ZALNETRO.WcfClient.Contracts;
using ZALNETRO.WcfClient.RecoveryDataServiceReference;
using Ninject.Extensions.Logging;
using ZALNETRO.Console.Messages;
using ZALNETRO.Console.Utils;
using ZALNETRO.Console.ViewModel.Tabs;

namespace ZALNETRO.Console.ViewModel
{
    public class ShellViewModel : CommonViewModel
    {
        #region backing fields
        private readonly ICommonService _commonService;
        private readonly ConfigurationViewModel _configurationViewModel;
        private readonly AdvertViewModel _advertViewModel;
        private readonly ITrackingService _trackingService;
        private IRecoverySourcesService _recoveryService;
        private bool _isActivationPopupShown;
        private bool _isAboutPopupShown;
        private bool _isUpdatePopupShown;
        private bool _isAdvertShown;
        private ICommand _showActivationPopupCommand;
        private TabViewModelBase _currentTab;
        private bool _isNoConnectionPopupShown;
        private bool _isScanPopupShown;
        private WindowState _shellState;
        /// <summary>
        /// Nullable; every routing check compares it with true, so null counts as not visible and
        /// sends notices to the tray.
        /// </summary>
        private bool? _isShellVisible;
        #endregion

        #region state properties
        public bool IsActivationPopupShown
        {
            get { return _isActivationPopupShown; }
            set { Set(() => IsActivationPopupShown, ref _isActivationPopupShown, value); }
        }

        public bool IsAboutPopupShown
        {
            get { return _isAboutPopupShown; }
            set { Set(() => IsAboutPopupShown, ref _isAboutPopupShown, value); }
        }

        public bool IsUpdatePopupShown
        {
            get { return _isUpdatePopupShown; }
            set { Set(() => IsUpdatePopupShown, ref _isUpdatePopupShown, value); }
        }

        public bool IsNoConnectionPopupShown
        {
            get { return _isNoConnectionPopupShown; }
            set { Set(() => IsNoConnectionPopupShown, ref _isNoConnectionPopupShown, value); }
        }

        public bool IsScanPopupShown
        {
            get { return _isScanPopupShown; }
            set { Set(() => IsScanPopupShown, ref _isScanPopupShown, value); }
        }

        public bool IsAdvertShown
        {
            get { return _isAdvertShown; }
            set { Set(() => IsAdvertShown, ref _isAdvertShown, value); }
        }
        #endregion

        #region public commands

        /// <summary>
        /// Common command to activate app. Opens the activation popup.
        /// </summary>
        public ICommand ShowActivationPopupCommand
        {
            get
            {
                // The command is created on first access and cached; executing it publishes a GUI
                // tracking event and sends a GlobalOpenPopupMessage, which the handler registered
                // in the constructor turns into IsActivationPopupShown = true.
                return _showActivationPopupCommand ??
                       (_showActivationPopupCommand = new RelayCommand(() =>
                       {
                           _trackingService.PublishGUIEvent(ApplicationNames.Console, "Shell", "Activate", "clicked");
                           MessengerInstance.Send(new GlobalOpenPopupMessage(GlobalOpenPopupMessage.PopupType.Activation));
                       }));
            }
        }
        #endregion

        #region public properties

        /// <summary>
        /// Tab VM List
        /// </summary>
        public List<TabViewModelBase> Tabs { get; } = new List<TabViewModelBase>(5);

        public TabViewModelBase CurrentTab
        {
            get { return _currentTab; }
            set
            {
                var previousValue = _currentTab;
                // Set returns false when the value is unchanged, so the exit and enter hooks run
                // only on a real change.
                if (!Set(() => CurrentTab, ref _currentTab, value))
                    return;

                var newValue = _currentTab;

                // The previous tab's OnTabExited always runs before the new tab's OnTabEntered;
                // null placeholder slots skip their hook.
                if (previousValue != null) previousValue.OnTabExited();
                if (newValue != null) newValue.OnTabEntered();
            }
        }

        /// <summary>
        /// Info on current license mode
        /// </summary>
        public LicenseInfoViewModel LicenseInfoViewModel { get; }
        #endregion
        
        public WindowState ShellState
        {
            get { return _shellState; }
            set { Set(() => ShellState, ref _shellState, value); }
        }

        public bool? IsShellVisible
        {
            get { return _isShellVisible; }
            set { Set(() => IsShellVisible, ref _isShellVisible, value); }
        }

        #region Constructor
        public ShellViewModel(
            ILogger logger,
            IList<TabViewModelBase> tabs,
            LicenseInfoViewModel licenseInfoViewModel,
            ICallbackService clientCallback,
            AdvertViewModel advertViewModel,
            ICommonService commonService,
            ConfigurationViewModel configurationViewModel,
            ITrackingService trackingService,
            IRecoverySourcesService recoveryService)
            : base(logger)
        {
            _commonService = commonService;
            _configurationViewModel = configurationViewModel;
            _advertViewModel = advertViewModel;
            _trackingService = trackingService;
            _recoveryService = recoveryService;

            LicenseInfoViewModel = licenseInfoViewModel;

            // Set before any handler is wired, so the shell starts out treated as visible when
            // routing popups.
            IsShellVisible = true;

            #region events
            clientCallback.AppUpdated += EventHandlerHelper.SafeEventHandler<AppUpdatedEventArgs>((s, e) =>
            {
                // Update notices are ignored while auto-update is off or the recovery tool is
                // running.
                if (!Properties.Settings.Default.IsAutoUpdate || RecoveryToolService.CheckToolIsRunning())
                    return;

                // If console is open and AutoUpdate is ON then check for required update
                IsUpdatePopupShown = AssemblyInfo.IsCurrentAssemblyOlderThan(e.VersionInfo.Version);
            });

            clientCallback.DeviceConnected += EventHandlerHelper.SafeEventHandler<DeviceEventArgs>((s, e) =>
            {
                // DFU, recovery and Bnd devices return here, so they get no scan popup and no
                // connected tracking event.
                switch (e.Device.Type)
                {
                    case DeviceType.IOSDFU:
                    case DeviceType.IOSRecovery:
                    case DeviceType.Bnd:
                        return;
                }

                // While the recovery tool runs, the connect is neither shown nor tracked.
                if (RecoveryToolService.CheckToolIsRunning())
                    return;

                // A normal, visible window shows the in-window scan popup; a minimized or hidden
                // one gets the tray popup instead.
                if (ShellState == WindowState.Normal && IsShellVisible == true)
                    IsScanPopupShown = true;
                else
                    MessengerInstance.Send(new TrayPopupMessage(TrayPopupMessage.TrayPopupType.ScanDevice));
                _trackingService.PublishDeviceConnectedEvent(e.Device);
            });

            clientCallback.DeviceDisconnected += EventHandlerHelper.SafeEventHandler<DeviceEventArgs>((s, e) =>
            {
                _trackingService.PublishDeviceDisconnectedEvent(e.Device);
            });

            // Visibility requests are turned into a messenger message so that the handler below
            // applies them.
            clientCallback.ConsoleVisibilityRequested += EventHandlerHelper.SafeEventHandler<VisibilityRequestedEventArgs>((s, e) => MessengerInstance.Send(new ChangeConsoleVisibilityMessage(e.IsVisible)));

            // The change is queued on the application dispatcher; only IsVisible = true acts,
            // restoring WindowState.Normal, while false requests change nothing here.
            MessengerInstance.Register<ChangeConsoleVisibilityMessage>(this, m => Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (m.IsVisible)
                        ShellState = WindowState.Normal;
                })));

            MessengerInstance.Register<OpenPopupMessage>(this, m =>
            {
                // Any popup type not listed throws ArgumentOutOfRangeException.
                switch (m.Type)
                {
                    case OpenPopupMessage.PopupType.About:
                        IsAboutPopupShown = true;
                        break;
                    case OpenPopupMessage.PopupType.Settings:
                        // If no tab of this type exists, FirstOrDefault yields null, so CurrentTab
                        // becomes null and the previous tab's OnTabExited still runs.
                        CurrentTab = Tabs.FirstOrDefault(t => t is SettingsTabViewModel);
                        break;
                    case OpenPopupMessage.PopupType.CheckAppUpdates:
                        IsUpdatePopupShown = true;
                        break;
                    case OpenPopupMessage.PopupType.Home:
                        CurrentTab = Tabs.FirstOrDefault(t => t is HomeTabViewModel);
                        break;
                    case OpenPopupMessage.PopupType.Compatibility:
                        CurrentTab = Tabs.FirstOrDefault(t => t is CompatibilityTabViewModel);
                        break;
                    case OpenPopupMessage.PopupType.Advert:
                        if (ShellState == WindowState.Normal && IsShellVisible == true)
                            IsAdvertShown = true;
                        else
                            MessengerInstance.Send(new TrayPopupMessage(TrayPopupMessage.TrayPopupType.Advert));
                        break;
                    case OpenPopupMessage.PopupType.ScanCompletedInTray:
                        // A scan completed while the window is normal and visible needs no notice;
                        // only a minimized or hidden shell gets the tray popup.
                        if (ShellState == WindowState.Normal && IsShellVisible == true)
                            break;
                        MessengerInstance.Send(new TrayPopupMessage(TrayPopupMessage.TrayPopupType.ScanCompleted));
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

            });

            MessengerInstance.Register<GlobalOpenPopupMessage>(this, m =>
            {
                switch (m.Type)
                {
                    case GlobalOpenPopupMessage.PopupType.Activation:
                        IsActivationPopupShown = true;
                        break;
                    case GlobalOpenPopupMessage.PopupType.NoConnection:
                        IsNoConnectionPopupShown = true;
                        break;
                    default:
                        // Any other global popup type throws ArgumentOutOfRangeException.
                        throw new ArgumentOutOfRangeException();
                }
            });

            MessengerInstance.Register<OpenInternetLinkMessage>(this, m =>
            {
                // When offline, the NoConnection popup is sent even if the Url is empty; when
                // online, an empty or null Url does nothing.
                if (InternetHelper.IsInternetAvailable())
                {
                    if (string.IsNullOrEmpty(m.Url))
                        return;
                    Process.Start(m.Url);
                }
                else
                    MessengerInstance.Send(new GlobalOpenPopupMessage(GlobalOpenPopupMessage.PopupType.NoConnection));
            });

            LicenseInfoViewModel.LicenseUpdated += (s, e) =>
            {
                _logger.Info("License updated: {0} IsLifetime={1}.", e.License.Mode, e.License.IsLifetime);

                // The mode and lifetime flag are saved so that ExecuteOnLoad can pass them to
                // LicenseInfoViewModel.Init on the next load.
                Properties.Settings.Default.CL = e.License.Mode;
                Properties.Settings.Default.IsLT = e.License.IsLifetime;
                Properties.Settings.Default.Save();

                // Asks the store tab to refresh its purchase options for the new license.
                MessengerInstance.Send(new UpdateStoreTabPurchaseOptionsMessage());
            };

            ((BasicApp)Application.Current).LanguageChanged += Language_Changed;
            #endregion

            #region init tabs
            // Every injected tab gets this shell as its parent before sorting.
            foreach (var tab in tabs)
                tab.ParentTab = this;

            // Sorted ascending by Order; OrderBy is stable, so tabs with equal Order keep their
            // injected order.
            Tabs.AddRange(tabs.OrderBy(tab => tab.Order));

            // Pads to five slots; for example, three injected tabs leave nulls at indexes 3 and 4.
            // With five or more tabs nothing is added.
            while (Tabs.Count < 5)
                // Place holders for blank tabs.
                Tabs.Add(null);

            // Selecting the first tab runs its OnTabEntered; if no tabs were injected, the first
            // slot is null and Set reports no change.
            CurrentTab = Tabs.FirstOrDefault();
            #endregion
        }

        protected override async Task ExecuteOnLoad()
        {
            // The persisted license values are loaded before the status check so that the check
            // starts from the last known mode.
            await LicenseInfoViewModel.Init(Properties.Settings.Default.CL, Properties.Settings.Default.IsLT);

            var modeIsSet = await LicenseInfoViewModel.CheckStatusAsync();
            // A null result is treated as a failed check and opens the NoConnection popup;
            // otherwise an unset mode prompts activation.
            if (modeIsSet == null)
                MessengerInstance.Send(new GlobalOpenPopupMessage(GlobalOpenPopupMessage.PopupType.NoConnection));
            else if (LicenseInfoViewModel.Mode == LicenseMode.NotSet)
                IsActivationPopupShown = true;

            // The installed iTunes version is kept for the build info published further down.
            var itunesVersion = await _recoveryService.QueryInstalledItunesVersion();

            await _configurationViewModel.Init();
            await _commonService.RegisterForCallbackAsync(CallbackType.AppUpdate);

            if (Properties.Settings.Default.IsAutoUpdate)
                await _commonService.RegisterForCallbackAsync(CallbackType.AppUpdate);

            // This internet check is separate from the license check, so the NoConnection message
            // can be sent twice during one load.
            if (!InternetHelper.IsInternetAvailable())
                MessengerInstance.Send(new GlobalOpenPopupMessage(GlobalOpenPopupMessage.PopupType.NoConnection));

            await _trackingService.PublishSoftwareBuildInfoAsync(AssemblyInfo.InstallDate, AssemblyInfo.Version.ToString(3), "IWRecovery", AssemblyInfo.Version.Build.ToString(), itunesVersion);

            // Advertising starts only after all earlier awaited steps complete, so an exception in
            // any of them leaves it unstarted.
            _advertViewModel.StartAdvertise();
        }
        #endregion

        /// <summary>
        /// Raising PropertyChanged for Mode makes bindings re-read it, so the translated license
        /// text refreshes after the input language changes.
        /// </summary>
        private void Language_Changed(object sender, InputLanguageChangedEventArgs args)
        {
            // Hack: force re-binding on control translated property after language changed
            LicenseInfoViewModel.RaisePropertyChanged(() => LicenseInfoViewModel.Mode);
        }
    }
}
