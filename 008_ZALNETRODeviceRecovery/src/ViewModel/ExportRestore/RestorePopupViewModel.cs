/*
 * Drives a popup that restores chosen scan results onto a connected device. On load it reads data
 * sizes from the shell's scan results and looks for a connected device. For an Iphone-type device
 * it loops until the device passes the trust screen and a recovery app is reported installed, then
 * moves to the data-type choice step. ExecuteRestore gathers item ids per data category according
 * to RestoreDataTypes and hands each non-empty category to the restore data provider in a fixed
 * order, updating percent progress. USB plug-in and plug-out events share one cancellation source
 * for the connect loops, while a separate source stops the restore between categories.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using CommonServiceLocator;
using ED.Shared.Data;
using ED.Shared.ScanItems.Base;
using ZALNETRO.AppleDevice.Device;
using ZALNETRO.AppleDevice.DeviceDetector;
using ZALNETRO.AppleDevice.DeviceDetector.Data;
using ZALNETRO.DeviceRecovery.Infrastructure;
using ZALNETRO.DeviceRecovery.Messages;
using ZALNETRO.DeviceRecovery.ViewModel.Popups;
using RecoverFromIos = ZALNETRO.DeviceRecovery.ViewModel.Tabs.RecoverFromIos;
using ZALNETRO.DeviceRecovery.ViewModel.ScanResults;
using ZALNETRO.Enums;
using ZALNETRO.MVVM.Infrastructure;
using ZALNETRO.MVVM.ViewModel;
using ZALNETRO.RecoveryLib.Data;
using ZALNETRO.RestoreLib;
using ZALNETRO.UIComponents;
using ZALNETRO.UIComponents.Extensions;
using ZALNETRO.Utils;
using Ninject.Extensions.Logging;
using GalaSoft.MvvmLight.CommandWpf;
using ZALNETRO.AppleDevice.Exceptions;
using MvvmDialogs;

namespace ZALNETRO.DeviceRecovery.ViewModel.ExportRestore
{
    public sealed class RestorePopupViewModel : CommonDialogViewModel, IRestoreUtils, IExportRestoreUtils
    {
        private readonly IRestoreDataProvider _restoreDataProvider;
        private readonly RecoveryStateViewModel _recoveryStateViewModel;
        private readonly IUsbDeviceDetector _deviceDetector;
        private readonly IAppleDeviceManager _appleDeviceManager;
        private readonly IDialogService _dialogService;

        /// <summary>
        /// Step shown by the popup; it is written only through CurrentStep, so the Completion side
        /// effect in that setter always runs.
        /// </summary>
        private RestoreSteps _currentStep;

        private ExportRestoreDataTypes _restoreDataTypes;

        private ICommand _nextAfterInstallCommand;
        private ICommand _restoreCommand;
        private ICommand _cancelRestoreCommand;
        /// <summary>
        /// Cancels a restore run. It is created fresh in each ExecuteRestore and checked before
        /// each category, and it is separate from the device-connection source in
        /// _cancellationTokenSource.
        /// </summary>
        private CancellationTokenSource _cancellation;
        private int _restoreProgressValue;
        private string _restoreTimeLeft;
        private string _selectedDataSize;
        private string _currentTabDataSize;
        private string _allDataSize;
        private string _exportedDataSize;
        /// <summary>
        /// The wrappers are kept so the same delegate instance that was added can later be removed
        /// from the detector's events.
        /// </summary>
        private EventHandler<UsbDevicePluggedInOutEventArgs> _onDeviceConnectedHandler;
        private EventHandler<UsbDevicePluggedInOutEventArgs> _onDeviceDisconnectedHandler;
        /// <summary>
        /// Shared by both connect paths, on load and on plug-in; an unplug cancels it and the next
        /// plug-in replaces it.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        private ShellViewModel _shellViewModel;
        private ICommand _troubleshootCommand;

        private string _deviceName;
        private string _deviceUdid;
        /// <summary>
        /// Set when a trust attempt throws an exception other than the two device exception kinds;
        /// it makes the trust loop give up and show DeviceNotConnected.
        /// </summary>
        private bool initiatingDeviceFailed = false;
        /// <summary>
        /// Set by UnregisterDeviceConnection so the trust loop returns on its next pass; cleared on
        /// each load.
        /// </summary>
        private bool _cancelDeviceConnection;


        /// <summary>
        /// For each data type, returns the first scan-items view model of the matching class from
        /// the scan results, or null when there is none; TryFillIdsListFromScanResults uses it to
        /// reach the item lists.
        /// </summary>
        private readonly Dictionary<Type, Func<IScanResultsViewModel, ScanItemsViewModelBase>> _mappers =
            new Dictionary<Type, Func<IScanResultsViewModel, ScanItemsViewModelBase>>
        {
            {typeof(Conversation), vm => vm.AllScannedItems.OfType<ScannedConversationItemsViewModel>().FirstOrDefault()},
            {typeof(WhatsappConversation), vm => vm.AllScannedItems.OfType<ScannedWhatsappConversationItemsViewModel>().FirstOrDefault()},
            {typeof(Contact), vm => vm.AllScannedItems.OfType<ScannedContactItemsViewModel>().FirstOrDefault()},
            {typeof(Note), vm => vm.AllScannedItems.OfType<ScannedNoteItemsViewModel>().FirstOrDefault()},
            {typeof(Call), vm => vm.AllScannedItems.OfType<ScannedCallItemsViewModel>().FirstOrDefault()},
            {typeof(Event), vm => vm.AllScannedItems.OfType<ScannedEventItemsViewModel>().FirstOrDefault()}
        };
        /// <summary>
        /// True while the troubleshoot popup is open; the trust loop waits in 1.5-second steps
        /// until it clears.
        /// </summary>
        private bool _troubleshootPopupShown = false;
        private bool _isOperationBusy;
        private bool _hasOperationSucceeded;

        public IScanResultsViewModel ScanResults { get; set; }
        public ConfigurationViewModel ConfigurationViewModel { get; }

        public RestorePopupViewModel(ILogger logger,
            IRestoreDataProvider restoreDataProvider,
            RecoveryStateViewModel recoveryStateViewModel,
            IUsbDeviceDetector deviceDetector,
            IAppleDeviceManager appleDeviceManager,
            IDialogService dialogService,
            ConfigurationViewModel configurationViewModel)
            : base(logger)
        {
            _restoreDataProvider = restoreDataProvider;
            _recoveryStateViewModel = recoveryStateViewModel;
            _deviceDetector = deviceDetector;
            _appleDeviceManager = appleDeviceManager;
            _dialogService = dialogService;
            ConfigurationViewModel = configurationViewModel;

            // Only Restore-type cancel messages stop this popup; other operation types are
            // ignored. CancelRestore unregisters this handler, so after one restore cancel it no
            // longer fires.
            MessengerInstance.Register<CancelOperationMessage>(this, m =>
            {
                if (m.Type == CancelOperationMessage.OperationType.Restore)
                {
                    CancelRestore();
                }
            });
            _troubleshootPopupShown = false;
            IsOperationBusy = false;
        }

        public ExportRestoreDataTypes RestoreDataTypes
        {
            get { return _restoreDataTypes; }
            set { Set(() => RestoreDataTypes, ref _restoreDataTypes, value); }
        }

        /// <summary>
        /// Restores the gathered ids to the device one category at a time. DeviceUdid is filled by
        /// DoConnectDevice once the device is trusted, and it is used here as the target device id.
        /// </summary>
        public async Task ExecuteRestore(bool developerMode = false)
        {
            IsOperationBusy = true;
            _logger.Info($"Restore: starting restore to {DeviceName} {DeviceUdid}.");
            CurrentStep = RestoreSteps.Progress;
            // A new source per run means a cancel from an earlier run does not stop this one;
            // CancelRestore cancels it.
            _cancellation = new CancellationTokenSource();

            var conversationIdsToRestore = new List<long>();
            var whatsappMessageIdsToRestore = new List<long>();
            var contactIdsToRestore = new List<long>();
            var noteIdsToRestore = new List<long>();
            var callIdsToRestore = new List<long>();
            var eventIdsToRestore = new List<long>();

            // The developer-mode flag goes to the provider before any restore call.
            _restoreDataProvider.InitDeveloperMode(developerMode);

            // Each mode fills the six id lists differently; an unknown mode throws before anything
            // is sent.
            switch (RestoreDataTypes)
            {
                case ExportRestoreDataTypes.Selected:
                    _logger.Info("Restore: preparing only Selected data.");
                    // Selected takes only checked items from each category.
                    TryFillIdsListFromScanResults<Conversation>(conversationIdsToRestore, checkedOnly: true);
                    TryFillIdsListFromScanResults<WhatsappConversation>(whatsappMessageIdsToRestore, checkedOnly: true);
                    TryFillIdsListFromScanResults<Contact>(contactIdsToRestore, checkedOnly: true);
                    TryFillIdsListFromScanResults<Note>(noteIdsToRestore, checkedOnly: true);
                    TryFillIdsListFromScanResults<Call>(callIdsToRestore, checkedOnly: true);
                    TryFillIdsListFromScanResults<Event>(eventIdsToRestore, checkedOnly: true);
                    break;
                case ExportRestoreDataTypes.Current:
                    // Current fills just the list for the open tab, with all of its items, and
                    // each inner break leaves the switch. If no recoverable data tab is open, or
                    // the tab is of none of these six kinds, every list stays empty and the run
                    // ends below with nothing restored.
                    if (ScanResults.IsRecoverableDataTabSelected)
                    {
                        _logger.Info($"Restore: preparing current tab {ScanResults.CurrentItem}.");
                        if (ScanResults.CurrentItem is ScannedConversationItemsViewModel)
                        {
                            TryFillIdsListFromScanResults<Conversation>(conversationIdsToRestore, checkedOnly: false);
                            break;
                        }
                        if (ScanResults.CurrentItem is ScannedWhatsappConversationItemsViewModel)
                        {
                            TryFillIdsListFromScanResults<WhatsappConversation>(whatsappMessageIdsToRestore, checkedOnly: false);
                            break;
                        }
                        if (ScanResults.CurrentItem is ScannedContactItemsViewModel)
                        {
                            TryFillIdsListFromScanResults<Contact>(contactIdsToRestore, checkedOnly: false);
                            break;
                        }
                        if (ScanResults.CurrentItem is ScannedNoteItemsViewModel)
                        {
                            TryFillIdsListFromScanResults<Note>(noteIdsToRestore, checkedOnly: false);
                            break;
                        }
                        if (ScanResults.CurrentItem is ScannedCallItemsViewModel)
                        {
                            TryFillIdsListFromScanResults<Call>(callIdsToRestore, checkedOnly: false);
                            break;
                        }
                        if (ScanResults.CurrentItem is ScannedEventItemsViewModel)
                        {
                            TryFillIdsListFromScanResults<Event>(eventIdsToRestore, checkedOnly: false);
                            break;
                        }
                    }
                    break;
                case ExportRestoreDataTypes.All:
                    _logger.Info("Restore: preparing all tabs data.");
                    // All relies on the default checkedOnly of false and takes every item in every
                    // category present.
                    TryFillIdsListFromScanResults<Conversation>(conversationIdsToRestore);
                    TryFillIdsListFromScanResults<WhatsappConversation>(whatsappMessageIdsToRestore);
                    TryFillIdsListFromScanResults<Contact>(contactIdsToRestore);
                    TryFillIdsListFromScanResults<Note>(noteIdsToRestore);
                    TryFillIdsListFromScanResults<Call>(callIdsToRestore);
                    TryFillIdsListFromScanResults<Event>(eventIdsToRestore);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            var counter = 0;
            // Number of non-empty categories, which is the number of provider calls a full run
            // makes. Example: when only contacts and notes have checked items in Selected mode,
            // count is 2.
            var count = (conversationIdsToRestore.Any() ? 1 : 0)
                        + (whatsappMessageIdsToRestore.Any() ? 1 : 0)
                        + (contactIdsToRestore.Any() ? 1 : 0)
                        + (noteIdsToRestore.Any() ? 1 : 0)
                        + (callIdsToRestore.Any() ? 1 : 0)
                        + (eventIdsToRestore.Any() ? 1 : 0);

            // This return comes before any provider call. The Completion step is shown, but with
            // nothing restored the operation has not succeeded.
            if (count == 0)
            {
                _logger.Warn("Restore: nothing to restore.");
                IsOperationBusy = false;
                CurrentStep = RestoreSteps.Completion;
                HasOperationSucceeded = false;
                return;
            }

            // One description is shared by every category call. Scan id, device type and OS come
            // from the recovery state, while the device id is the UDID of the connected device and
            // the restore time is now.
            var scanDescription = new ScanDescription
            {
                ScanId = _recoveryStateViewModel.ScanDescription.ScanId,
                DeviceId = DeviceUdid,
                DeviceType = _recoveryStateViewModel.ScanDescription.DeviceType,
                DeviceOs = _recoveryStateViewModel.ScanDescription.DeviceOs,
                LastRestoreDateTime = DateTime.Now
            };

            var startTime = DateTime.Now;
            // Stays true only while every category call has returned true.
            var allRestored = true;

            // A provider exception ends the run but still clears the busy flag.
            try
            {
            // Each category is skipped once cancellation is requested. A call already running is
            // not interrupted, because the token is not passed to the provider.
            if (!_cancellation.IsCancellationRequested && conversationIdsToRestore.Any())
            {
                _logger.Info("Restore: start restore conversations.");
                // A false result is logged and marks the run as failed. Progress still advances and
                // the next category still runs.
                var success = await _restoreDataProvider.RestoreConversationsAsync(scanDescription, conversationIdsToRestore);
                allRestored &= success;
                _logger.Info(success ? "Restore: end restore conversations." : "Restore: failed.");
                // counter counts finished categories; with count 2, the first call moves progress
                // to 50 and the second to 100.
                UpdateProgress(count, ++counter, startTime);
            }
            if (!_cancellation.IsCancellationRequested && whatsappMessageIdsToRestore.Any())
            {
                _logger.Info("Restore: start restore whatsapp.");
                var success = await _restoreDataProvider.RestoreWhatsappConversationsAsync(scanDescription, whatsappMessageIdsToRestore);
                allRestored &= success;
                _logger.Info(success ? "Restore: end restore whatsapp." : "Restore: failed.");
                UpdateProgress(count, ++counter, startTime);
            }
            if (!_cancellation.IsCancellationRequested && contactIdsToRestore.Any())
            {
                _logger.Info("Restore: start restore contacts.");
                var success = await _restoreDataProvider.RestoreContactsAsync(scanDescription, contactIdsToRestore);
                allRestored &= success;
                _logger.Info(success ? "Restore: end restore contacts." : "Restore: failed.");
                UpdateProgress(count, ++counter, startTime);
            }
            if (!_cancellation.IsCancellationRequested && noteIdsToRestore.Any())
            {
                _logger.Info("Restore: start restore notes.");
                var success = await _restoreDataProvider.RestoreNotesAsync(scanDescription, noteIdsToRestore);
                allRestored &= success;
                _logger.Info(success ? "Restore: end restore notes." : "Restore: failed.");
                UpdateProgress(count, ++counter, startTime);
            }
            if (!_cancellation.IsCancellationRequested && callIdsToRestore.Any())
            {
                _logger.Info("Restore: start restore calls.");
                var success = await _restoreDataProvider.RestoreCallsAsync(scanDescription, callIdsToRestore);
                allRestored &= success;
                _logger.Info(success ? "Restore: end restore calls." : "Restore: failed.");
                UpdateProgress(count, ++counter, startTime);
            }
            if (!_cancellation.IsCancellationRequested && eventIdsToRestore.Any())
            {
                _logger.Info("Restore: start restore calendar.");
                var success = await _restoreDataProvider.RestoreEventsAsync(scanDescription, eventIdsToRestore);
                allRestored &= success;
                _logger.Info(success ? "Restore: end restore calendars." : "Restore: failed.");
                UpdateProgress(count, ++counter, startTime);
            }
            }
            finally
            {
                IsOperationBusy = false;
            }
            // Completion is reached whether the loop ran to the end, was cancelled, or had
            // categories return false. Only a run in which every category ran and returned true
            // has succeeded.
            CurrentStep = RestoreSteps.Completion;
            // This must follow the CurrentStep assignment, whose setter sets the flag to true; in
            // the reverse order a failed run would show as succeeded. Example: cancelled after 2
            // of 3 categories gives counter 2 and count 3, so the result is false even when both
            // calls returned true.
            HasOperationSucceeded = allRestored && counter == count;

            // The completion screen reports the size captured on load for the chosen mode.
            switch (RestoreDataTypes)
            {
                case ExportRestoreDataTypes.Selected:
                    ExportedDataSize = SelectedDataSize;
                    break;
                case ExportRestoreDataTypes.Current:
                    ExportedDataSize = CurrentTabDataSize;
                    break;
                case ExportRestoreDataTypes.All:
                    ExportedDataSize = AllDataSize;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            _logger.Info("Restore: finished.");
        }

        /// <summary>
        /// Percent done is finished categories over the total, rounded. Example: 2 of 3 gives
        /// 100*2/3 = 66.67, shown as 67. count is at least 1 here because ExecuteRestore returns
        /// earlier when it is zero.
        /// </summary>
        private void UpdateProgress(int count, int counter, DateTime startTime)
        {
            RestoreProgressValue = (int)Math.Round(100d * counter / count);
        }

        /// <summary>
        /// Appends the item ids of one data type to list, and leaves the list unchanged when the
        /// scan results have no entry of that type. Conversation and WhatsappConversation items are
        /// groups, so ids and checks come from their children; the other types use the items
        /// directly. With checkedOnly, only items whose IsChecked equals true are taken.
        /// </summary>
        private void TryFillIdsListFromScanResults<TDataType>(List<long> list, bool checkedOnly = false)
            where TDataType : BasicData
        {
            if (typeof(TDataType) == typeof(Conversation))
            {
                // There is no scanned entry of this type, so there is nothing to add.
                if (ScanResults.AllScannedItems.FirstOrDefault(x => x.Type == typeof(Conversation)) == null)
                {
                    return;
                }
                var items = _mappers[typeof(Conversation)](ScanResults).AllScanItems;
                if (checkedOnly)
                {
                    // A conversation contributes the ids of its checked children, not its own id.
                    list.AddRange(items.SelectMany(vm => vm.AllChildren.Where(child => child.IsChecked == true)).Select(vm => vm.Item.Id));
                    return;
                }
                list.AddRange(items.SelectMany(vm => vm.AllChildren).Select(vm => vm.Item.Id));
                return;
            }
            if (typeof(TDataType) == typeof(WhatsappConversation))
            {
                if (ScanResults.AllScannedItems.FirstOrDefault(x => x.Type == typeof(WhatsappConversation)) == null)
                {
                    return;
                }
                var items = _mappers[typeof(WhatsappConversation)](ScanResults).AllScanItems;
                if (checkedOnly)
                {
                    list.AddRange(items.SelectMany(vm => vm.AllChildren.Where(child => child.IsChecked == true)).Select(vm => vm.Item.Id));
                    return;
                }
                list.AddRange(items.SelectMany(vm => vm.AllChildren).Select(vm => vm.Item.Id));
                return;
            }
            if (ScanResults.AllScannedItems.FirstOrDefault(x => x.Type == typeof(TDataType)) == null)
            {
                return;
            }
            var baseItems = _mappers[typeof(TDataType)](ScanResults).AllScanItems;
            if (checkedOnly)
            {
                // Flat types check the item itself and add its own id.
                list.AddRange(baseItems.Where(vm => vm.IsChecked == true).Select(vm => vm.Item.Id));
                return;
            }
            list.AddRange(baseItems.Select(vm => vm.Item.Id));
        }

        public int RestoreProgressValue
        {
            get { return _restoreProgressValue; }
            set { Set(() => RestoreProgressValue, ref _restoreProgressValue, value); }
        }

        public string SelectedDataSize
        {
            get { return _selectedDataSize; }
            set { Set(() => SelectedDataSize, ref _selectedDataSize, value); }
        }

        public string CurrentTabDataSize
        {
            get { return _currentTabDataSize; }
            set { Set(() => CurrentTabDataSize, ref _currentTabDataSize, value); }
        }

        public string AllDataSize
        {
            get { return _allDataSize; }
            set { Set(() => AllDataSize, ref _allDataSize, value); }
        }

        public string ExportedDataSize
        {
            get { return _exportedDataSize; }
            set { Set(() => ExportedDataSize, ref _exportedDataSize, value); }
        }

        /// <summary>
        /// Reaching Completion sets HasOperationSucceeded to true, and ExecuteRestore then sets the
        /// run's own result. ExecuteOnLoad resets it to false.
        /// </summary>
        public RestoreSteps CurrentStep
        {
            get { return _currentStep; }
            set
            {
                Set(() => CurrentStep, ref _currentStep, value);
                if (value == RestoreSteps.Completion)
                {
                    HasOperationSucceeded = true;
                }
            }
        }

        public string DeviceName
        {
            get { return _deviceName; }
            set { Set(() => DeviceName, ref _deviceName, value); }
        }

        public string DeviceUdid
        {
            get { return _deviceUdid; }
            set { Set(() => DeviceUdid, ref _deviceUdid, value); }
        }

        /// <summary>
        /// Prepares the popup on each load: fresh scan results, progress and success reset, then a
        /// device search. Exceptions from enumeration or connecting are caught here and leave
        /// whatever step was last set.
        /// </summary>
        protected override async Task ExecuteOnLoad()
        {
            await base.ExecuteOnLoad();
            var shellViewModel = ServiceLocator.Current.GetInstance<ShellViewModel>();
            // ScanResults has to be set before DoFirstSteps, which reads its sizes.
            ScanResults = shellViewModel.ScanResults;
            RestoreProgressValue = 0;
            HasOperationSucceeded = false;
            // Clears a stop left by an earlier UnregisterDeviceConnection so the trust loop can
            // run again.
            _cancelDeviceConnection = false;

            // This also creates the connection cancellation source whose token DoConnectDevice
            // receives below.
            DoFirstSteps();
            try
            {
                IEnumerable<Device> devices = await _deviceDetector.EnumerateDevices();
                // Only the first enumerated device is tried.
                var connectedDevice = devices.FirstOrDefault();
                // Plug-ins are watched on both paths, so a device unplugged and plugged back is
                // connected again.
                RegisterDeviceConnected();
                if (connectedDevice != null)
                {
                    _logger.Info($"Restore: connecting to device {connectedDevice.Type} {connectedDevice.Name}.");
                    await DoConnectDevice(connectedDevice, _cancellationTokenSource.Token);
                    return;
                }

                _logger.Info("Restore: no device found - searching for device.");

                // With no device, the popup stays in DeviceNotConnected until the plug-in handler
                // starts a connection.
                CurrentStep = RestoreSteps.DeviceNotConnected;
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Resets per-load state: data sizes for the three modes, Selected as the default mode, the
        /// DeviceNotConnected step and a new connection cancellation source.
        /// </summary>
        private void DoFirstSteps()
        {
            SelectedDataSize = ScanResults.SelectedItemsSizeForRestore;
            CurrentTabDataSize = ScanResults.CurrentItemsSizeForRestore;
            AllDataSize = ScanResults.TotalItemsSizeForRestore;
            RestoreDataTypes = ExportRestoreDataTypes.Selected;
            CurrentStep = RestoreSteps.DeviceNotConnected;
            initiatingDeviceFailed = false;
            _shellViewModel = ServiceLocator.Current.GetInstance<ShellViewModel>();
            _cancellationTokenSource = new CancellationTokenSource();
        }

        /// <summary>
        /// Connects an Iphone-type device in two loops: first until it passes the trust screen,
        /// then until the recovery app is reported installed. Other device types return with no
        /// change. The step becomes RestoreDataTypeChoice only when the second loop sees the app
        /// installed.
        /// </summary>
        private async Task DoConnectDevice(Device device, CancellationToken token)
        {
            if (device.Type != DeviceType.Iphone)
            {
                return;
            }
            Exception deviceException = null;
            // Watching for unplug from here lets a removal cancel the token and stop both loops.
            RegisterDeviceDisconnected();

            _recoveryStateViewModel.Device = device;

            _logger.Info("Restore: trying to detect whether device is trusted.");

            bool isTrusted = false;
            // Each pass clears the error state of the last one. A cancel breaks out to the install
            // loop, which then also stops at once without changing the step.
            while (!isTrusted)
            {
                deviceException = null;
                initiatingDeviceFailed = false;
                if (token.IsCancellationRequested)
                {
                    break;
                }
                if (_cancelDeviceConnection)
                {
                    return;
                }
                try
                {
                    // Trust attempts pause while the troubleshoot popup is open.
                    while (_troubleshootPopupShown)
                    {
                        await Task.Delay(1500);
                    }
                    bool trust = await _appleDeviceManager.TryPassConsentScreenAsync(device.DeviceUniqueIdentifier);
                    isTrusted = trust;

                    // A false result keeps the loop going; TrustComputer is set once rather than
                    // on every pass.
                    if (!isTrusted && CurrentStep != RestoreSteps.TrustComputer)
                    {
                        CurrentStep = RestoreSteps.TrustComputer;
                    }
                }
                catch (DevicePincodeLockedException dex)
                {
                    _logger.ErrorException("Pairing function failed, device is locked with password", dex);
                    deviceException = dex;
                }
                catch (DeviceTrustPairingException dex)
                {
                    _logger.ErrorException("Pairing function failed", dex);
                    deviceException = dex;
                }
                catch (Exception ex)
                {
                    _logger.ErrorException("Pairing function failed", ex);
                    initiatingDeviceFailed = true;
                }

                // This is checked after the attempt: the pincode dialog below is shown over
                // _shellViewModel, so without it the loop ends.
                if (_shellViewModel == null)
                {
                    return;
                }

                // Any exception other than the two device kinds ends the attempt and returns the
                // popup to DeviceNotConnected.
                if (initiatingDeviceFailed)
                {
                    CurrentStep = RestoreSteps.DeviceNotConnected;
                    return;
                }

                // A pincode-locked device gets an explanatory dialog, unless the shell's current
                // tab step is RecoverFromIos Step1ViewModel. The loop then retries after half a
                // second.
                if (deviceException is DevicePincodeLockedException)
                {
                    DeviceGeneralExceptionHandlingPopupViewModel popupVm = new DeviceGeneralExceptionHandlingPopupViewModel(_logger);
                    popupVm.GeneralExceptionHandlingPopupExceptionTitle = GetLocalizedString("DeviceGeneralExceptionHandlingPopupPincodeProtectedTitle");
                    popupVm.GeneralExceptionHandlingPopupExceptionMessage = GetLocalizedString("RecoverFromDeviceTabDevicePincodeProtected");

                    if (_shellViewModel.CurrentTab.CurrentStep.GetType() != typeof(RecoverFromIos.Step1ViewModel))
                    {
                        await _dialogService.ShowDialogAsync(_shellViewModel, popupVm);
                    }
                }
                else if (deviceException is DeviceTrustPairingException)
                {
                    // A pairing failure is reported to listeners as a false DeviceTrustMessage,
                    // and the connection attempt stops.
                    MessengerInstance.Send(new DeviceTrustMessage(false));
                    return;
                }
                await Task.Delay(TimeSpan.FromSeconds(0.5));
            }

            _logger.Info("Restore: device is trusted.");

            // These become the restore target that ExecuteRestore shows and uses.
            DeviceName = device.Name;
            DeviceUdid = device.DeviceUniqueIdentifier;

            var installed = false;
            while (!installed)
            {
                if (token.IsCancellationRequested)
                {
                    break;
                }

                // The 2-second pause happens when the step is first switched to InstallRestoreApp;
                // later passes check again as soon as the previous check returns.
                if (CurrentStep != RestoreSteps.InstallRestoreApp)
                {
                    CurrentStep = RestoreSteps.InstallRestoreApp;
                    await Task.Delay(2000);
                }

                installed = await _restoreDataProvider.CheckRecoveryAppInstalledAsync(DeviceType.Iphone, device.DeviceUniqueIdentifier);
            }

            if (installed)
            {
                CurrentStep = RestoreSteps.RestoreDataTypeChoice;
                // Tells listeners the restore journey can go on.
                MessengerInstance.Send(new RestoreJourneyMessage(true));
            }
        }

        /// <summary>
        /// Runs on plug-in once RegisterDeviceConnected has subscribed it, and starts a new connect
        /// loop for the device.
        /// </summary>
        private async void OnDeviceConnected(object sender, UsbDevicePluggedInOutEventArgs deviceOutEventArgs)
        {
            _logger.Info($"Restore: device {deviceOutEventArgs.Device.Type} {deviceOutEventArgs.Device.Name} connected.");

            // An unplug cancelled the previous source for good; a replugged device gets a new one.
            if (_cancellationTokenSource.IsCancellationRequested)
            {
                _cancellationTokenSource = new CancellationTokenSource();
            }
            await DoConnectDevice(deviceOutEventArgs.Device, _cancellationTokenSource.Token);
        }

        /// <summary>
        /// This cancels the shared source that both connect loops watch; OnDeviceConnected makes a
        /// new one when the device comes back.
        /// </summary>
        private void OnDeviceDisconnected(object sender, UsbDevicePluggedInOutEventArgs deviceOutEventArgs)
        {
            _cancellationTokenSource?.Cancel(false);
            CurrentStep = RestoreSteps.DeviceNotConnected;
        }

        /// <summary>
        /// Removes the earlier wrapper before adding a new one, so calling this again, as each load
        /// does, replaces the subscription instead of adding a second.
        /// </summary>
        private void RegisterDeviceConnected()
        {
            _deviceDetector.UsbDevicePluggedIn -= _onDeviceConnectedHandler;
            _onDeviceConnectedHandler = EventHandlerHelper.SafeEventHandler<UsbDevicePluggedInOutEventArgs>(OnDeviceConnected);
            _deviceDetector.UsbDevicePluggedIn += _onDeviceConnectedHandler;
        }

        /// <summary>
        /// Same replace-then-add pattern; it is called on every DoConnectDevice, including repeat
        /// plug-ins.
        /// </summary>
        private void RegisterDeviceDisconnected()
        {
            _deviceDetector.UsbDevicePluggedOut -= _onDeviceDisconnectedHandler;
            _onDeviceDisconnectedHandler = EventHandlerHelper.SafeEventHandler<UsbDevicePluggedInOutEventArgs>(OnDeviceDisconnected);
            _deviceDetector.UsbDevicePluggedOut += _onDeviceDisconnectedHandler;

        }

        /// <summary>
        /// Stops plug event handling and tells a running trust loop to return; ExecuteOnLoad clears
        /// the flag again.
        /// </summary>
        public void UnregisterDeviceConnection()
        {
            _deviceDetector.UsbDevicePluggedIn -= _onDeviceConnectedHandler;
            _deviceDetector.UsbDevicePluggedOut -= _onDeviceDisconnectedHandler;
            _cancelDeviceConnection = true;
        }

        private bool QueryCanClose()
        {
            var shellViewModel = ServiceLocator.Current.GetInstance<ShellViewModel>();
            // Closing is allowed only when the confirmation dialog returns true; false or no
            // result counts as no.
            return _dialogService.ShowDialog(shellViewModel, new CancelRestoreConfirmationPopupViewModel(_logger)) == true;
        }

        /// <summary>
        /// Fills the localized template's placeholder with one of two fixed words, chosen by
        /// whether the app-wide DeviceType is Iphone.
        /// </summary>
        public string RestoreWillNotBeRestoredText
        {
            get
            {
                string txt = GetLocalizedString("RestoreWillNotBeRestored");
                string os = DeviceType == DeviceType.Iphone ? "Safari" : "Internet";
                return string.Format(txt, os);
            }
        }

        /// <summary>
        /// Stops the restore and device watching together. Unregistering first means further cancel
        /// messages are ignored. _cancellation is null before the first ExecuteRestore, so the null
        /// check skips it then.
        /// </summary>
        private void CancelRestore()
        {
            MessengerInstance.Unregister<CancelOperationMessage>(this);
            _cancellation?.Cancel();
            UnregisterDeviceConnection();
        }

        /// <summary>
        /// Read from the running App each time, not stored here.
        /// </summary>
        public DeviceType DeviceType => ((App)Application.Current).DeviceType;

        public ICommand TroubleshootCommand
        {
            get
            {
                // Created once on first access and reused after that.
                return _troubleshootCommand ?? (_troubleshootCommand = new RelayCommand(async () =>
                {
                    // Set before the dialog and cleared after it closes, so the trust loop waits
                    // the whole time the popup is up. When the shell is on Step1ViewModel, no
                    // dialog shows and the flag clears at once.
                    _troubleshootPopupShown = true;
                    ConnectiOSTroubleshootPopupViewModel popupVm = new ConnectiOSTroubleshootPopupViewModel(_logger);

                    if (_shellViewModel.CurrentTab.CurrentStep.GetType() != typeof(RecoverFromIos.Step1ViewModel))
                    {
                        await _dialogService.ShowDialogAsync(_shellViewModel, popupVm);
                    }
                    _troubleshootPopupShown = false;
                }));
            }
        }

        public void Pause()
        {

        }

        public void Resume()
        {

        }

        /// <summary>
        /// Moves the popup back to DeviceNotConnected before cancelling the restore and device
        /// watching.
        /// </summary>
        public void CancelTask()
        {
            _logger.Info("Restore cancelled.");
            CurrentStep = RestoreSteps.DeviceNotConnected;
            CancelRestore();
        }

        /// <summary>
        /// True from the start of ExecuteRestore until its provider calls end or it returns early.
        /// </summary>
        public bool IsOperationBusy
        {
            get { return _isOperationBusy; }
            set
            {
                Set(() => IsOperationBusy, ref _isOperationBusy, value);
            }
        }

        /// <summary>
        /// The Completion step setter sets this to true; ExecuteRestore and ExecuteOnLoad then set
        /// the actual value.
        /// </summary>
        public bool HasOperationSucceeded
        {
            get { return _hasOperationSucceeded; }
            set
            {
                Set(() => HasOperationSucceeded, ref _hasOperationSucceeded, value);
            }
        }
    }
}
