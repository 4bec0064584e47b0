/*
 * Waits, while shown, for the recovery device to accept pairing, and reports the result as a
 * DeviceTrustMessage. On entry it reads the device identifier from the shared recovery state,
 * starts a polling thread with a fresh cancellation token, and subscribes to USB unplug events. On
 * exit it cancels that token and unsubscribes. A successful consent check refreshes the device
 * name from a new USB enumeration and sends true. An unplug, or a pairing exception, sends false.
 */
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using ZALNETRO.AppleDevice.Device;
using ZALNETRO.AppleDevice.DeviceDetector;
using ZALNETRO.AppleDevice.DeviceDetector.Data;
using ZALNETRO.AppleDevice.Exceptions;
using ZALNETRO.DeviceRecovery.Messages;
using ZALNETRO.DeviceRecovery.ViewModel.Popups.iCloudLogin;
using ZALNETRO.DeviceRecovery.ViewModel.Tabs;
using ZALNETRO.Enums;
using ZALNETRO.Tracking;
using ZALNETRO.Utils;
using Ninject.Extensions.Logging;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups.TrustDevice
{
    public class Step1ViewModel : TabStepViewModelBase
    {
        private readonly IMixPanelAnalyticsApi _mixPanelAnalyticsApi;
        private readonly IAppleDeviceManager _appleDeviceManager;
        private readonly RecoveryStateViewModel _recoveryState;
        private readonly IUsbDeviceDetector _usbDeviceDetector;

        private ICommand _troubleshootCommand;

        /// <summary>
        /// Identifier captured on entry and passed to every consent check. A device change in the
        /// recovery state after entry is not seen by those checks.
        /// </summary>
        private string _udid;
        private Thread _pairingCheckerThread;
        /// <summary>
        /// Holds only the current entry's source. Both OnStepExited and the pairing-failure handler
        /// cancel through this field.
        /// </summary>
        private CancellationTokenSource _cts;
        /// <summary>
        /// Stored so the exact delegate subscribed on entry can be removed on exit.
        /// </summary>
        private EventHandler<UsbDevicePluggedInOutEventArgs> _onDeviceDisconnectedHandler;

        public ICommand TroubleshootCommand
        {
            get
            {
                return _troubleshootCommand ?? (_troubleshootCommand = new RelayCommand(() =>
                {
                    // Jumps by name to the troubleshooting step instead of stepping forward.
                    ParentTab.GoToStepByName("TrustDeviceStep2");
                }));     
            }
        }

        public Step1ViewModel(ILogger logger, 
            IAppleDeviceManager appleDeviceManager, 
            IUsbDeviceDetector usbDeviceDetector,  
            RecoveryStateViewModel recoveryState,
            IMixPanelAnalyticsApi trackingService) : base(logger)
        {
            _appleDeviceManager = appleDeviceManager;
            _usbDeviceDetector = usbDeviceDetector;
            _recoveryState = recoveryState;
            _mixPanelAnalyticsApi = trackingService;


            Title = GetLocalizedString("TrustDeviceWindowTitle");
        }


        public override async void OnStepEntered(object state)
        {
            // Null when the recovery state holds no device, in which case the consent check is
            // called with null.
            _udid = _recoveryState.Device?.DeviceUniqueIdentifier;
            var cts = new CancellationTokenSource();

            _cts = cts;

            // A background thread, so the polling loop does not keep the process alive when the
            // app closes.
            _pairingCheckerThread = new Thread(CheckPairingCycle) {IsBackground = true};
            _pairingCheckerThread.Start(cts.Token);

            _onDeviceDisconnectedHandler = EventHandlerHelper.SafeEventHandler<UsbDevicePluggedInOutEventArgs>(OnDeviceDisconnected);

            _usbDeviceDetector.UsbDevicePluggedOut += _onDeviceDisconnectedHandler;

            // Analytics is published after polling and the unplug subscription are already
            // running, so a slow publish delays neither.
            await _mixPanelAnalyticsApi.PublishGUIControlEvent(((App)System.Windows.Application.Current).DeviceType.GetAppName(), "Recovery from iOS", "Trust computer", "event");
        }

        public override void OnStepExited()
        {
            // Cancel(false) only signals the loop, which stops at its next token check; an attempt
            // already in progress finishes first. Clearing the field means a failure reported
            // later by the old loop finds no token to cancel.
            _cts?.Cancel(false);
            _cts = null;

            _usbDeviceDetector.UsbDevicePluggedOut -= _onDeviceDisconnectedHandler;
        }

        private void OnDeviceDisconnected(object sender, UsbDevicePluggedInOutEventArgs e)
        {
            // Any unplug reported by the detector ends trust with false; the event args are not
            // inspected.
            MessengerInstance.Send(new DeviceTrustMessage(false));
        }


        private async void CheckPairingCycle(object state)
        {
            // The token arrives as the object state passed to Thread.Start.
            var token = (CancellationToken) state;

            // Limits the locked-device analytics event to once per polling run, because a locked
            // device fails again on every attempt.
            var mxipanelEventPublished = false;
            while (!token.IsCancellationRequested)
            {
                try
                {
                    // Blocks the polling thread on the consent task. A false result simply leads
                    // to another try after the pause.
                    if (_appleDeviceManager.TryPassConsentScreenAsync(_udid).Result)
                    {
                        var devs = await _usbDeviceDetector.EnumerateDevices();

                        // Enumerates USB devices again to pick up the name the device reports once
                        // trusted. Identifiers are matched case-insensitively.
                        var device =
                            devs.FirstOrDefault(
                                d =>
                                    d.DeviceUniqueIdentifier.Equals(
                                        _recoveryState.Device.DeviceUniqueIdentifier,
                                        StringComparison.InvariantCultureIgnoreCase));

                        if (device != null)
                        {
                            _recoveryState.Device.Name = device.Name;
                        }

                        MessengerInstance.Send(new DeviceTrustMessage(true));

                        await
                            _mixPanelAnalyticsApi.PublishDeviceConnectedEvent(DeviceType.Iphone.ToString(), true);

                        // Ends the thread after one success, so no further polling happens.
                        return;
                    }
                }
                catch (AggregateException aix)
                {
                    // Every inner exception is marked handled, so nothing is rethrown and polling
                    // continues unless the token was cancelled.
                    aix.Handle(x =>
                    {
                        if (x is DevicePincodeLockedException)
                        {
                            if (!mxipanelEventPublished)
                            {
                                _mixPanelAnalyticsApi.PublishTrustEvent(false, x.Message);
                                mxipanelEventPublished = true;
                            }
                            _logger.ErrorException("Pairing function failed, device is locked with password", x);
                            return true;
                        }
                        if (x is DeviceTrustPairingException)
                        {
                            _mixPanelAnalyticsApi.PublishTrustEvent(false, x.Message);
                            _logger.ErrorException("Pairing function failed", x);
                            // A pairing exception is treated as final: cancelling the shared
                            // source ends this loop after the pause, and the step reports trust as
                            // false.
                            _cts?.Cancel();
                            MessengerInstance.Send(new DeviceTrustMessage(false));
                            return true;
                        }
                        return true;
                    });

                }
                catch (Exception e)
                {
                    // Any other exception is only logged, and polling goes on.
                    _logger.ErrorException("Pairing function failed", e);
                }

                // A half-second pause between attempts, which gives about two consent checks per
                // second while waiting.
                Thread.Sleep(TimeSpan.FromSeconds(0.5));
            }
        }

        public override int Order
        {
            get { return 1; }
        }

        public override string StepName
        {
            get { return "TrustDeviceStep1"; }
        }
    }
}
