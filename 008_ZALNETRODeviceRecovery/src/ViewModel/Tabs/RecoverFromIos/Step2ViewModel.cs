/*
 * Drives the second step of iOS recovery: on load it takes the device from the shared recovery
 * state and keeps asking the device manager to pass that device's consent (trust) screen until it
 * succeeds or the step is cancelled. Entering the step marks it completed and subscribes to USB
 * unplug events, which send the parent tab one step back. Exiting cancels the trust loop and
 * unsubscribes. While the troubleshooting popup is open, the loop pauses before each attempt. The
 * outcome is reported to analytics, and a trusted device moves the tab to the step named
 * RecoverFromIosStep3.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ZALNETRO.AppleDevice.Device;
using ZALNETRO.AppleDevice.DeviceDetector;
using ZALNETRO.AppleDevice.DeviceDetector.Data;
using ZALNETRO.AppleDevice.Exceptions;
using ZALNETRO.DeviceRecovery.ViewModel.Popups;
using ZALNETRO.Enums;
using ZALNETRO.Tracking;
using ZALNETRO.UIComponents.Extensions;
using ZALNETRO.Utils;
using CommonServiceLocator;
using ED.Shared.Utils;
using GalaSoft.MvvmLight.CommandWpf;
using MvvmDialogs;
using Ninject.Extensions.Logging;
using ICommand = System.Windows.Input.ICommand;

namespace ZALNETRO.DeviceRecovery.ViewModel.Tabs.RecoverFromIos
{
    public class Step2ViewModel : TabStepViewModelBase
    {
        private readonly IUsbDeviceDetector _usbDeviceDetector;
        private readonly IAppleDeviceManager _appleDeviceManager;
        private readonly RecoveryStateViewModel _recoveryState;
        private readonly IMixPanelAnalyticsApi _mixPanelAnalyticsApi;
        private readonly IDialogService _dialogService;
        private bool _isTrustedStepShown;
        private ILogger _logger;
        /// <summary>
        /// Created at the start of DoTrustDevice. OnStepExited and OnStepCancelTask cancel it to
        /// end the trust loop.
        /// </summary>
        private CancellationTokenSource _cts;
        /// <summary>
        /// Kept so that OnStepExited can remove the exact delegate instance it added. A newly built
        /// wrapper would not match, and the old handler would stay subscribed.
        /// </summary>
        private EventHandler<UsbDevicePluggedInOutEventArgs> _onDeviceDisconnectedHandler;
        private ICommand _troubleshootCommand;
        /// <summary>
        /// True while the troubleshooting dialog is open. DoTrustDevice polls this flag before each
        /// consent attempt.
        /// </summary>
        private bool _troubleshootPopupShown;
        
        /// <summary>
        /// Created on first access and then cached. The flag is raised before the dialog is awaited
        /// and lowered after it closes, so the trust loop waits for as long as the popup is
        /// visible.
        /// </summary>
        public ICommand TroubleshootCommand => _troubleshootCommand ?? (_troubleshootCommand = new RelayCommand(async () =>
        {
            _troubleshootPopupShown = true;

            var connectAppleDeviceTroubleshootPopupViewModel = new ConnectiOSTroubleshootPopupViewModel(_logger);
            await _dialogService.ShowDialogAsync(this, connectAppleDeviceTroubleshootPopupViewModel);
            
            _troubleshootPopupShown = false;
        }));

        public bool IsTrustedStepShown
        {
            get => _isTrustedStepShown;
            set => Set(() => IsTrustedStepShown, ref _isTrustedStepShown, value);
        }

        /// <summary>
        /// Starts the trust loop only when the shared recovery state already holds a device. With
        /// no state or no device, loading does nothing.
        /// </summary>
        protected override async Task ExecuteOnLoad()
        {
            var device = _recoveryState?.Device;
            if (device != null)
            {
                await DoTrustDevice(device);
            }
        }

        public Step2ViewModel(
            ILogger logger,
            IAppleDeviceManager appleDeviceManager,
            RecoveryStateViewModel recoveryState,
            IMixPanelAnalyticsApi trackingService,
            IDialogService dialogService,
            IUsbDeviceDetector usbDeviceDetector) : base(logger)
        {
            _logger = logger;
            _appleDeviceManager = appleDeviceManager;
            _recoveryState = recoveryState;
            _mixPanelAnalyticsApi = trackingService;
            _dialogService = dialogService;
            _usbDeviceDetector = usbDeviceDetector;
            StepEnumName = StepNamesEnum.StepRecoveryIOsStep2;
            IsStepVisible = false;
        }

        public override void OnStepEntered(object state)
        {
            IsStepCompleted = true;
            EnsurePreviousStepsAreCompleted();

            _onDeviceDisconnectedHandler = EventHandlerHelper.SafeEventHandler<UsbDevicePluggedInOutEventArgs>(OnDeviceDisConnected);
            _usbDeviceDetector.UsbDevicePluggedOut += _onDeviceDisconnectedHandler;
        }

        public override void OnStepExited()
        {
            // Cancelling ends a running DoTrustDevice loop at its next check. The loop keeps its
            // own copy of the token, so clearing the field here does not affect it.
            _cts?.Cancel();
            _cts = null;
            IsTrustedStepShown = false;
            _usbDeviceDetector.UsbDevicePluggedOut -= _onDeviceDisconnectedHandler;
            _onDeviceDisconnectedHandler = null;
        }

        public override Task OnStepCancelTask()
        {
            // Also called by DoTrustDevice on a pairing failure, which cancels the token and stops
            // the loop.
            _cts?.Cancel();
            return base.OnStepCancelTask();
        }

        private async Task DoTrustDevice(ZALNETRO.AppleDevice.DeviceDetector.Data.Device device)
        {
            _cts = new CancellationTokenSource();
            var token = _cts.Token;
            if (token.IsCancellationRequested)
            {
                return;
            }

            _recoveryState.Device = device;
            var isTrusted = false;
            string reasonIfNotTrusted = null;
            ServiceLocator.Current.GetInstance<ShellViewModel>();
            // Retries until a consent attempt returns true or the token is cancelled. A false
            // result or an unrecognised exception leads straight to the next attempt, with no
            // delay.
            while (!isTrusted)
            {
                if (token.IsCancellationRequested)
                {
                    break;
                }

                try
                {
                    // Ensure pop is not shown
                    while (_troubleshootPopupShown)
                    {
                        // Polls every 1500 ms. This wait does not observe the cancellation token.
                        await Task.Delay(1500);
                    }
                    isTrusted = await _appleDeviceManager.TryPassConsentScreenAsync(device.DeviceUniqueIdentifier);
                }
                catch (Exception ex)
                {
                    // For a pin-locked device, the user is told, then the loop waits 1500 ms
                    // before the next attempt; cancellation cuts that wait short.
                    if (ex is DevicePincodeLockedException)
                    {
                        var vm = new DeviceGeneralExceptionHandlingPopupViewModel(_logger)
                        {
                            GeneralExceptionHandlingPopupExceptionTitle = GetLocalizedString("DeviceGeneralExceptionHandlingPopupPincodeProtectedTitle"),
                            GeneralExceptionHandlingPopupExceptionMessage = GetLocalizedString("RecoverFromDeviceTabDevicePincodeProtected")
                        };
                        await _dialogService.ShowDialogAsync(this, vm);

                        _logger.ErrorException(ex.Message, ex);
                        reasonIfNotTrusted = ex.Message;
                        try
                        {
                            await Task.Delay(1500, token);
                        }
                        catch (TaskCanceledException)
                        {
                            // Task was canceled, nothing to do here
                        }
                    }
                    else if (ex is DeviceTrustPairingException)
                    {
                        _logger.ErrorException(ex.Message, ex);
                        reasonIfNotTrusted = ex.Message;
                        // Cancels the token, so the loop exits at its next check with isTrusted
                        // still false.
                        await OnStepCancelTask();
                    }
                    else
                    {
                        _logger.ErrorException(ex.Message, ex);
                        reasonIfNotTrusted = ex.Message;
                    }
                }
            }

            // Reached after success or after cancellation. The connected event carries the trust
            // result in either case.
            await _mixPanelAnalyticsApi.PublishDeviceConnectedEvent(DeviceType.Iphone.ToString(), isTrusted);

            if (isTrusted)
            {
                await _mixPanelAnalyticsApi.PublishTrustEvent(true);
                ParentTab.GoToStepByName("RecoverFromIosStep3");
            }
            else
            {
                // reasonIfNotTrusted holds the message of the last exception caught, or null if
                // the loop was cancelled before any failure.
                await _mixPanelAnalyticsApi.PublishTrustEvent(false, reasonIfNotTrusted);
            }
        }

        private void OnDeviceDisConnected(object sender, UsbDevicePluggedInOutEventArgs deviceEventArgs)
        {
            // Any unplug event raised while the step is active sends the tab back one step,
            // whichever device was unplugged.
            base.ParentTab.StepBack();
        }

        public override string StepName => "RecoverFromIosStep2";
        public override int Order => 2;
    }
}
