/*
 * Checks the Apple driver components before watching for an iPhone, then routes the wizard based
 * on whether that phone trusts this computer. On load, Bonjour and Apple Mobile Device Support are
 * checked: if either is missing, unparsable or older than the latest version in the iTunes
 * configuration, a popup says they are out of date. It then subscribes to USB plug events and also
 * checks devices that are already connected. The first iPhone found is stored in the shared
 * recovery state. After any troubleshoot popup closes, the wizard steps forward when the phone is
 * untrusted, or jumps to "RecoverFromIosStep3" when it is trusted. Leaving the step cancels the
 * pending navigation and unsubscribes the handlers.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using CommonServiceLocator;
using ZALNETRO.DeviceRecovery.Messages;
using ED.Shared.Utils;
using GalaSoft.MvvmLight.CommandWpf;
using ZALNETRO.AppleDevice.DeviceDetector;
using ZALNETRO.AppleDevice.DeviceDetector.Data;
using ZALNETRO.AppleDevice.Device;
using ZALNETRO.AppleDevice.Itunes;
using ZALNETRO.DeviceRecovery.ViewModel.Popups;
using ZALNETRO.Enums;
using ZALNETRO.MVVM.ViewModel;
using ZALNETRO.Tracking;
using ZALNETRO.Utils;
using ZALNETRO.Utils.iTunes;
using ZALNETRO.XMLConfigurator.iTunes;
using MvvmDialogs;
using Ninject.Extensions.Logging;
using ZALNETRO.UIComponents.Extensions;

namespace ZALNETRO.DeviceRecovery.ViewModel.Tabs.RecoverFromIos
{
    /// <summary>
    /// Wizard step that waits for an iPhone to be plugged in and trusted. It is the tab's first
    /// step, and it jumps straight to "RecoverFromIosStep3" when the phone is already trusted.
    /// </summary>
    public class Step1ViewModel : TabStepViewModelBase
    {
        #region Fields

        private readonly IUsbDeviceDetector _usbDeviceDetector;
        private readonly IAppleDeviceManager _appleDeviceManager;
        private readonly IItunesManager _itunesManager;
        private readonly RecoveryStateViewModel _recoveryState;
        private readonly IMixPanelAnalyticsApi _mixPanelAnalyticsApi;
        private readonly IDialogService _dialogService;
        private readonly IItunesConfigurationProvider _IItunesConfigurationProvider;
        private ILogger _logger;
        private CancellationTokenSource _cts;
        /// <summary>
        /// The wrapped handlers are kept in fields so that OnStepExited can remove the same
        /// delegate instances it added; a newly wrapped delegate would not match and would stay
        /// subscribed.
        /// </summary>
        private EventHandler<UsbDevicePluggedInOutEventArgs> _onDeviceConnectedHandler;
        private EventHandler<UsbDevicePluggedInOutEventArgs> _onDeviceDisconnectedHandler;
        private ICommand _openWhatIsIncrementalBackupCommand;
        private bool _isConnected;
        private ICommand _troubleshootCommand;
        /// <summary>
        /// Set while the troubleshoot dialog is open. DoConnectDevice polls this flag so that it
        /// does not navigate away underneath the open popup.
        /// </summary>
        private bool _troubleshootPopupShown;
        private bool _isTroubleshootPopupShown;

        #endregion Fields

        #region Properties

        public ICommand TroubleshootCommand
        {
            get
            {
                // Lazily created once. The flag is raised before the dialog is awaited and cleared
                // after it closes, so it is true for the whole time the popup is visible.
                return _troubleshootCommand ?? (_troubleshootCommand = new RelayCommand(
                           async () =>
                           {
                               _troubleshootPopupShown = true;
                               var popup = new ConnectiOSTroubleshootPopupViewModel(_logger);
                               await _dialogService.ShowDialogAsync(this, popup);
                               _troubleshootPopupShown = false;
                           }));
            }
        }

        public ICommand OpenWhatIsIncrementalBackupCommand
        {
            get
            {
                // Both view models are resolved from the service locator, and the popup is owned
                // by the shell rather than this step. Any failure to open it is logged and
                // swallowed, so the command never throws to the UI.
                return _openWhatIsIncrementalBackupCommand ?? (_openWhatIsIncrementalBackupCommand = new RelayCommand(
                           async () =>
                           {
                               try
                               {
                                   var currentViewModel = ServiceLocator.Current.GetInstance<ShellViewModel>();
                                   var popup = ServiceLocator.Current.GetInstance<WhatsIsIncrementalBackupViewModel>();
                                   await _dialogService.ShowDialogAsync(currentViewModel, popup);
                               }
                               catch (Exception exception)
                               {
                                   _logger.Info("An error occured when trying to open view WhatIsIncrementalBackupView");
                                   _logger.ErrorException(exception.Message, exception);
                               }
                           }));
            }
        }

        /// <summary>
        /// True only when the parent tab's Tag converts to exactly "CaseIncrementalBackup". A null
        /// Tag gives false without calling ToString.
        /// </summary>
        public bool IsIncrementalBackupCase => ParentTab.Tag != null && ParentTab.Tag.ToString() == "CaseIncrementalBackup";

        public bool IsConnected
        {
            get => _isConnected;
            set => Set(() => IsConnected, ref _isConnected, value);
        }

        public bool IsTroubleshootPopupShown
        {
            get => _isTroubleshootPopupShown;
            set => Set(() => IsTroubleshootPopupShown, ref _isTroubleshootPopupShown, value);
        }

        #endregion Properties

        /// <summary>
        /// Initializes a new instance of the <see cref="Step1ViewModel" /> class.
        /// </summary>
        /// <param name="logger">The logger.</param>
        /// <param name="appleDeviceManager">The device manager</param>
        /// <param name="itunesManager">The itunes manager.</param>
        /// <param name="recoveryState">The recovery state view model.</param>
        /// <param name="trackingService">The tracking service.</param>
        /// <param name="usbDeviceDetector">The usb device detector.</param>
        /// <param name="IItunesConfigurationProvider">The iTunes config</param>
        /// <param name="dialogService">The dialog service</param>
        public Step1ViewModel(ILogger logger, IAppleDeviceManager appleDeviceManager,
            IItunesManager itunesManager,
            RecoveryStateViewModel recoveryState,
            IMixPanelAnalyticsApi trackingService,
            IUsbDeviceDetector usbDeviceDetector, IItunesConfigurationProvider IItunesConfigurationProvider, IDialogService dialogService)
            : base(logger)
        {
            _logger = logger;
            _usbDeviceDetector = usbDeviceDetector;
            _appleDeviceManager = appleDeviceManager;
            _itunesManager = itunesManager;
            _recoveryState = recoveryState;
            _mixPanelAnalyticsApi = trackingService;
            _dialogService = dialogService;
            _IItunesConfigurationProvider = IItunesConfigurationProvider;
            StepEnumName = StepNamesEnum.RecoverFromIos;

            // Status is reset before IsStepVisible is set, so the step starts visible with its
            // completion state cleared.
            ResetStepStatus();

            IsStepVisible = true;
        }

        protected override async Task ExecuteOnLoad()
        {
            // Stays false unless a check below proves the drivers are missing or old. A Microsoft
            // Store install of iTunes skips every check and never shows the popup.
            var iosOutdated = false;

            bool appleInstalledViaMicrosoftStore = await ITunesUtils.IsAppleInstallatedViaMicrosoftStore();

            if (appleInstalledViaMicrosoftStore)
            {
                _logger.Info("It seems that iTunes has been installed via the Microsoft store...");
                iosOutdated = false;
            }
            else
            {

                var bonjourVersionOnComputer = await _itunesManager.QueryInstalledBonjourVersionAsync();
                var amdsVersionOnComputer = await _itunesManager.QueryInstalledAppleMobileDeviceSupportVersionAsync();

                // The query methods return the literal "Not installed" for an absent component,
                // and either absence is enough to flag the drivers. No analytics event is
                // published on this path.
                if (bonjourVersionOnComputer == "Not installed" || amdsVersionOnComputer == "Not installed")
                {
                    iosOutdated = true;
                }
                else
                {
                    try
                    {
                        System.Version bonjourInstalledVersion = null;
                        System.Version amdsInstalledVersion = null;

                        System.Version latestBonjourVersion = null;
                        System.Version latestAmdsVersion = null;


                        // An installed version string that does not parse counts as outdated. The
                        // null version left behind is then skipped by the comparison further down.
                        if (!System.Version.TryParse(bonjourVersionOnComputer, out bonjourInstalledVersion))
                        {
                            iosOutdated = true;
                        }
                        if (!System.Version.TryParse(amdsVersionOnComputer, out amdsInstalledVersion))
                        {
                            iosOutdated = true;
                        }

                        // Looks up the expected latest versions by key in the configuration. A
                        // missing entry leaves that component without a reference version, so it
                        // is not compared.
                        var bonjour = _IItunesConfigurationProvider.ITunesConfiguration.Lastversions.Lastversion.FirstOrDefault(x => x.Key == "Bonjour");
                        var amds = _IItunesConfigurationProvider.ITunesConfiguration.Lastversions.Lastversion.FirstOrDefault(x => x.Key == "Apple Mobile Device Support");
                        // An empty Text means no reference version and is not an error. Non-empty
                        // text that fails to parse marks the drivers as outdated.
                        if (bonjour != null && (!string.IsNullOrEmpty(bonjour.Text) && !System.Version.TryParse(bonjour.Text, out latestBonjourVersion)))
                        {
                            iosOutdated = true;
                        }
                        if (amds != null && (!string.IsNullOrEmpty(amds.Text) && !System.Version.TryParse(amds.Text, out latestAmdsVersion)))
                        {
                            iosOutdated = true;
                        }

                        if (latestBonjourVersion != null && bonjourInstalledVersion != null && bonjourInstalledVersion.CompareTo(latestBonjourVersion) < 0)
                        {
                            iosOutdated = true;
                        }
                        if (latestAmdsVersion != null && amdsInstalledVersion != null && amdsInstalledVersion.CompareTo(latestAmdsVersion) < 0)
                        {
                            iosOutdated = true;
                        }

                        if (iosOutdated)
                        {
                            // The raw installed strings and the configured texts are reported. The
                            // configured texts may be null when a key is absent.
                            await _mixPanelAnalyticsApi.PublishAppleDriversOutdated(bonjourVersionOnComputer, amdsVersionOnComputer, string.Empty, bonjour?.Text, amds?.Text, string.Empty);
                        }
                    }
                    catch (Exception exception)
                    {
                        // An exception here is logged, but the iosOutdated value reached before
                        // the failure still decides whether the popup appears below.
                        _logger.ErrorException("Could not determine if Apple drivers are outdated !", exception);
                    }
                }
            }

            if (iosOutdated)
            {
                var popup = new ItunesVersionOutOfDateViewModel(_logger);
                // Awaited, so the device connection does not start until the user closes the
                // out-of-date popup.
                await _dialogService.ShowDialogAsync(this, popup);
            }

            await StartDeviceConnection();

        }

        public override void OnStepEntered(object state)
        {
            // Re-entering this first step resets the whole wizard. The step marks itself completed
            // at once, and the connected indicator is cleared until a plug event arrives.
            EnsureAllStepsAreAllReset();
            IsStepCompleted = true;
            MessengerInstance.Send(new ShowHideElementMessage(ShowHideElementMessage.ElementType.BackButton, true));
            IsConnected = false;
        }

        private async Task StartDeviceConnection()
        {
            // A new source is created on every start. OnStepExited cancels it, which stops any
            // DoConnectDevice still waiting to navigate.
            _cts = new CancellationTokenSource();
            var token = _cts.Token;

            if (token.IsCancellationRequested)
            {
                return;
            }

            // Clears the device from any earlier session, so later steps see only a phone found
            // during this visit.
            _recoveryState.Device = null;

            _onDeviceConnectedHandler = EventHandlerHelper.SafeEventHandler<UsbDevicePluggedInOutEventArgs>(OnDeviceConnected);
            _onDeviceDisconnectedHandler = EventHandlerHelper.SafeEventHandler<UsbDevicePluggedInOutEventArgs>(OnDeviceDisConnected);

            // Subscribes before enumerating, so a phone plugged in during enumeration is still
            // caught by the event.
            _usbDeviceDetector.UsbDevicePluggedIn += _onDeviceConnectedHandler;
            _usbDeviceDetector.UsbDevicePluggedOut += _onDeviceDisconnectedHandler;

            try
            {
                var alreadyConnectedDevices = await _usbDeviceDetector.EnumerateDevices();
                // Only the first enumerated device is tried. If it is not an iPhone,
                // DoConnectDevice ignores it and the step waits for a plug event.
                var device = alreadyConnectedDevices.FirstOrDefault();

                if (device != null)
                {
                    await DoConnectDevice(device, token);
                }
            }
            catch (Exception exception)
            {
                _logger.ErrorException(exception.Message, exception);
            }
        }

        public override void OnStepExited()
        {
            // Cancelling stops pending navigation in DoConnectDevice. Setting the field to null
            // makes a later plug event fall back to CancellationToken.None.
            _cts?.Cancel();
            _cts = null;

            _usbDeviceDetector.UsbDevicePluggedIn -= _onDeviceConnectedHandler;
            _usbDeviceDetector.UsbDevicePluggedOut -= _onDeviceDisconnectedHandler;

            IsConnected = false;
        }

        private void OnDeviceDisConnected(object sender, UsbDevicePluggedInOutEventArgs deviceEventArgs)
        {
            IsConnected = false;
        }

        /// <summary>
        /// An async void event handler, wrapped by SafeEventHandler and guarded by its own
        /// try/catch. IsConnected turns true for any plugged device, even one that DoConnectDevice
        /// then ignores.
        /// </summary>
        private async void OnDeviceConnected(object sender, UsbDevicePluggedInOutEventArgs deviceEventArgs)
        {
            IsConnected = true;

            try
            {
                // The result is read as a success flag plus a name. The device name is replaced
                // only when the lookup succeeds, before the device is stored in the shared
                // recovery state.
                var nameResult = await _appleDeviceManager.TryGetRealDeviceNameAsync(deviceEventArgs.Device.DeviceUniqueIdentifier);
                if (nameResult != null && nameResult.Item1)
                {
                    deviceEventArgs.Device.Name = nameResult.Item2;
                }
                // Uses the current step's token. If the step has already exited, _cts is null and
                // the waits inside DoConnectDevice cannot be cancelled.
                await DoConnectDevice(deviceEventArgs.Device, _cts?.Token ?? CancellationToken.None);
            }
            catch (Exception exception)
            {
                _logger.ErrorException(exception.Message, exception);
            }
        }

        private async Task DoConnectDevice(Device device, CancellationToken token)
        {
            if (device.Type != DeviceType.Iphone)
            {
                // merci d'ignorer les appareils non-supportés
                return;
            }
            // Stored in the shared recovery state, where later steps read the device, for example
            // Step3 for its name and identifier.
            _recoveryState.Device = device;
            await _mixPanelAnalyticsApi.PublishGUIControlEvent(((App)Application.Current).DeviceType.GetAppName(), "Recovery from iOS", "identified device", "event");

            // Trust counts only if the lockdown file was modified within the last 24 hours. For
            // example, a file modified 30 hours ago gives TotalHours of 30 > 24, so the phone is
            // treated as untrusted.
            bool hasBeenTrusted = await _appleDeviceManager.IsTrustedAsync(device.DeviceUniqueIdentifier);
            if (hasBeenTrusted)
            {
                DateTime lastModified = await _appleDeviceManager.GetLockDownFileLastModifiedDate(device.DeviceUniqueIdentifier);
                hasBeenTrusted = (DateTime.Now.Subtract(lastModified)).TotalHours <= 24;
            }
            
            await _mixPanelAnalyticsApi.PublishDeviceConnectedEvent(DeviceType.Iphone.ToString(), hasBeenTrusted);
            // Marked complete before navigating, so the wizard accepts moving on from this step.
            IsStepCompleted = true;

            if (!hasBeenTrusted)
            {
                // Waits in 1.5 s polls until the troubleshoot popup closes or the step is exited.
                // A further 1.5 s delay follows, and cancellation is checked once more before
                // navigating.
                while (_troubleshootPopupShown && !token.IsCancellationRequested)
                {
                    await Task.Delay(1500);
                }

                await Task.Delay(1500);
                if (token.IsCancellationRequested)
                {
                    return;
                }
                ParentTab.StepForward(null);
            }
            else
            {
                // Jumps ahead only if the shell's current tab actually contains a step named
                // "RecoverFromIosStep3". Otherwise a trusted phone causes no navigation here.
                var steps = ServiceLocator.Current.GetInstance<ShellViewModel>().CurrentTab.Steps;
                if (steps.Any(x => x.StepName == "RecoverFromIosStep3"))
                {
                    while (_troubleshootPopupShown && !token.IsCancellationRequested)
                    {
                        await Task.Delay(1500);
                    }

                    await Task.Delay(1500);
                    if (token.IsCancellationRequested)
                    {
                        return;
                    }
                    ParentTab.GoToStepByName("RecoverFromIosStep3");
                }
            }
        }

        public override string StepName => "RecoverFromIosStep1";
        public override int Order => 1;
    }
}
