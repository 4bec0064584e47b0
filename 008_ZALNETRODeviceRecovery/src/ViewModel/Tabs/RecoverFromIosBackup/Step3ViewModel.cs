/*
 * Runs the decryption stage of recovering from an iOS backup, and the licence check that guards
 * leaving it. On load, an encrypted backup opens a password popup. The password comes back through
 * a DecryptBackupMessage into _passcode, and a polling loop validates it, prompts again on a wrong
 * password and treats an empty string as cancellation. After a valid password the backup is
 * decrypted with progress reporting. The shared RecoveryStateViewModel and the saved scan list
 * then point at the decrypted copy, and IsDecryptionCompleted enables NextStepCommand. That
 * command checks device registration and licence slots before stepping forward.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CommonServiceLocator;
using ED.Shared.Utils;
using GalaSoft.MvvmLight.Command;
using ZALNETRO.AppleDevice.Device;
using ZALNETRO.Apple.Common.Exceptions;
using ZALNETRO.DeviceLicenseManagement;
using ZALNETRO.DeviceRecovery.Messages;
using ZALNETRO.DeviceRecovery.ViewModel.Popups;
using ZALNETRO.Enums.RecoveryLibWrapper;
using ZALNETRO.Infrastructure.Data;
using ZALNETRO.MVVM.Messages;
using ZALNETRO.MVVM.ViewModel;
using ZALNETRO.RecoveryLib;
using ZALNETRO.Tracking;
using ZALNETRO.UIComponents.Extensions;
using ZALNETRO.Utils;
using MvvmDialogs;
using Ninject;
using Ninject.Extensions.Logging;

namespace ZALNETRO.DeviceRecovery.ViewModel.Tabs.RecoverFromIosBackup
{
    public class Step3ViewModel : TabStepViewModelBase
    {
        #region Fields

        private readonly IAppleDeviceManager _appledeviceManager;
        private readonly RecoveryStateViewModel _recoveryStateViewModel;
        private readonly IManifestProvider _manifestProvider;
        private readonly IDialogService _dialogService;
        private readonly ILicensing _licensing;
        private readonly ILicenseInfoViewModel _licenseInfoViewModel;
        private readonly IMixPanelAnalyticsApi _mixPanelAnalyticsApi;

        /// <summary>
        /// Created anew on each encrypted load and shared by password validation and decryption.
        /// OnStepCancelTask cancels it; it stays null until the first encrypted load, hence the
        /// null-conditional call in CancelBackupTask.
        /// </summary>
        private CancellationTokenSource _cancelBackupCancellationTokenSource;

        /// <summary>
        /// Has three states read by the load loop: null means no answer yet, an empty string means
        /// the user cancelled, and any other value is a password to try.
        /// </summary>
        private string _passcode;
        /// <summary>
        /// Set when validation or decryption throws, so the load ends without navigating and
        /// without marking decryption complete.
        /// </summary>
        private bool _failed;
        private int _decryptionProgressPercentage;
        private bool _isDecryptionCompleted;
        private RelayCommand _nextStepCommand;
        #endregion

        #region Constructors

        public Step3ViewModel(ILogger logger, RecoveryStateViewModel recoveryStateViewModel,
            IAppleDeviceManager appledeviceManager, IManifestProvider manifestProvider, IDialogService dialogService,
            IMixPanelAnalyticsApi mixPanelAnalyticsApi, ILicensing licensing,
            ILicenseInfoViewModel licenseInfoViewModel)
            : base(logger)
        {
            _appledeviceManager = appledeviceManager;
            _recoveryStateViewModel = recoveryStateViewModel;
            _manifestProvider = manifestProvider;
            _dialogService = dialogService;
            _licensing = licensing;
            _licenseInfoViewModel = licenseInfoViewModel;
            _mixPanelAnalyticsApi = mixPanelAnalyticsApi;
            CanGoToPreviousStep = false;
            StepEnumName = StepNamesEnum.RECOVERFROMIOSSTEP3;
            IsStepVisible = true;

            // The message handler is the only route by which a password reaches the load loop. The
            // step itself sends an empty password when a popup closes with a null result.
            MessengerInstance.Register<DecryptBackupMessage>(this, m => { _passcode = m.Password; });
        }

        #endregion
        public override void OnStepEntered(object state)
        {
            IsStepCompleted = true;
            EnsurePreviousStepsAreCompleted();
        }

        #region Properties

        public int DecryptionProgressPercentage
        {
            get { return _decryptionProgressPercentage; }
            set { Set(() => DecryptionProgressPercentage, ref _decryptionProgressPercentage, value); }
        }

        /// <summary>
        /// The setter raises CanExecuteChanged so that the Next button queries the
        /// IsDecryptionCompleted predicate again.
        /// </summary>
        public bool IsDecryptionCompleted
        {
            get { return _isDecryptionCompleted; }
            set
            {
                Set(() => IsDecryptionCompleted, ref _isDecryptionCompleted, value);
                NextStepCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion

        #region Implementation of StepViewModel

        public override string StepName
        {
            get { return "RecoverFromIosBackupStep3"; }
        }

        public override int Order
        {
            get { return 3; }
        }

        public override RelayCommand NextStepCommand
        {
            get
            {
                // Built once and enabled only after decryption completes. A Trial licence skips
                // every check and steps forward at once. Other modes must have the device
                // registered, or registered now through a popup, before the step advances.
                return _nextStepCommand ?? (_nextStepCommand = new RelayCommand(async () =>
                    {
                        try
                        {
                            if (_licenseInfoViewModel.Mode != LicenseMode.Trial)
                            {
                                var ownerViewModel = ServiceLocator.Current.GetInstance<ShellViewModel>();

                                // Without a device id there is nothing to hash or register, so the
                                // step stays where it is.
                                if (string.IsNullOrEmpty(_recoveryStateViewModel?.ScanDescription?.DeviceId))
                                {
                                    return;
                                }

                                // Registration and lookup use this value generated from the scan's
                                // DeviceId, not the raw id.
                                var hashedUserId =
                                    EncryptedDeviceUserId.Generate(_recoveryStateViewModel.ScanDescription.DeviceId);

                                var registered = await _licensing.IsDeviceRegisteredAsync(hashedUserId);

                                if (!registered)
                                {
                                    int? slotAvailableNumber = await _licensing.GetSlotAvailableNumberAsync();

                                    // slotAvailableNumber is nullable, and a null compares as not
                                    // greater than 0. So a null answer takes the no-slots branch,
                                    // the same as 0.
                                    if (slotAvailableNumber > 0)
                                    {
                                        string popupMessage = null;

                                        if (_licenseInfoViewModel.Mode == LicenseMode.Single)
                                        {
                                            popupMessage = this.GetLocalizedString(
                                                "NewDevicePromptPopupMainMessageForSingleLicense");
                                        }

                                        if (_licenseInfoViewModel.Mode == LicenseMode.Multi ||
                                            _licenseInfoViewModel.Mode == LicenseMode.Professional)
                                        {
                                            // The format receives the mode name, its numeric value
                                            // and the free slot count, and the localized text
                                            // picks which of these to show. A mode that is neither
                                            // Single, Multi nor Professional leaves popupMessage
                                            // null.
                                            int licenseMode = (int) _licenseInfoViewModel.Mode;
                                            popupMessage =
                                                string.Format(
                                                    this.GetLocalizedString(
                                                        "NewDevicePromptPopupMainMessageForMultiProLicense"),
                                                    _licenseInfoViewModel.Mode, licenseMode, slotAvailableNumber);
                                        }

                                        var dialog = new NewDevicePromptPopupViewModel(_logger)
                                        {
                                            NewDeviceInfo = popupMessage
                                        };

                                        bool? dialogResult = await _dialogService.ShowDialogAsync(ownerViewModel, dialog);

                                        // Only an explicit true registers the device. False or a
                                        // null result leaves the step without advancing.
                                        if (dialogResult != null && dialogResult.Value)
                                        {
                                            var deviceRegistered = await _licensing.RegisterDeviceAsync(hashedUserId);

                                            if (!deviceRegistered)
                                            {
                                                return;
                                            }

                                            // The slot count is read again after registering, so
                                            // the shared licence view model shows the reduced
                                            // number.
                                            _licenseInfoViewModel.AvailableSlots =
                                                await _licensing.GetSlotAvailableNumberAsync();
                                        }
                                        else
                                        {
                                            return;
                                        }
                                    }
                                    else
                                    {
                                        // A professional licence with no free slots stays on the step
                                        // silently, with no popup.
                                        if (_licenseInfoViewModel.Mode == LicenseMode.Professional)
                                        {
                                            return;
                                        }

                                        // Any mode other than Professional gets the limit popup
                                        // here. Confirming it asks for the activation popup
                                        // through a global message, and either way the step does
                                        // not advance.
                                        var dialog =
                                            new DeviceCountExceededPopupViewModel(_logger, _licenseInfoViewModel);
                                        bool? dialogResult = await _dialogService.ShowDialogAsync(ownerViewModel,
                                            dialog);

                                        if (dialogResult != null && dialogResult.Value)
                                        {
                                            MessengerInstance.Send(
                                                new GlobalOpenPopupMessage(GlobalOpenPopupMessage.PopupType
                                                    .ActivationPopup));
                                        }

                                        return;
                                    }
                                }
                            }

                            // Reached for Trial, for an already registered device, or after a
                            // successful new registration.
                            ParentTab.StepForward();
                        }
                        catch (Exception ex)
                        {
                            // Errors from the licensing calls or the dialogs are only logged, so
                            // the user stays on this step.
                            _logger.ErrorException(ex.Message, ex);
                        }
                        finally
                        {
                            // Runs on every exit from the command, including the early returns.
                            IsBusy = false;
                        }
                    }, () => IsDecryptionCompleted));
            }
        }

        /// <summary>
        /// Resets the completion flag, failure flag and password on every load, so entering the
        /// step again starts a fresh prompt. For an unencrypted backup, load only copies the
        /// location.
        /// </summary>
        protected override async Task ExecuteOnLoad()
        {
            IsDecryptionCompleted = false;
            _failed = false;
            _passcode = null;

            // The original path is kept here because a successful decryption replaces
            // BackupLocation with the decrypted directory.
            _recoveryStateViewModel.NonEncryptedBackupLocation = _recoveryStateViewModel.BackupLocation;

            if (_recoveryStateViewModel.ScanDescription.IsEncrypted)
            {
                _cancelBackupCancellationTokenSource = new CancellationTokenSource();

                var decryptPasswordPopupViewModel = new UnlockContentPopupViewModel(_logger);

                decryptPasswordPopupViewModel.ShowBackupDecryptionError = false;
                bool? dialogResult =
                    await _dialogService.ShowDialogAsync(this, decryptPasswordPopupViewModel);

                // A null dialog result is turned into an empty password. The messenger delivers it
                // straight to the registered handler, so the loop below sees the empty string at
                // once and stops.
                if (dialogResult == null)
                {
                    MessengerInstance.Send(new DecryptBackupMessage(string.Empty));
                }

                // wait until the password for the iphone backup is entered
                while (true)
                {
                    // Checks every 2 seconds with no timeout, until the message handler supplies a
                    // password or an empty string.
                    if (_passcode == null)
                    {
                        await Task.Delay(2000);
                        continue;
                    }

                    if (_passcode == string.Empty)
                    {
                        break;
                    }

                    try
                    {
                        // Cancelling the shared token during validation surfaces as the
                        // OperationCanceledException caught below.
                        var passValid = await _appledeviceManager.ValidateItunesPasscodeAsync(_recoveryStateViewModel.BackupLocation, _passcode, _cancelBackupCancellationTokenSource.Token);

                        if (passValid)
                        {
                            break;
                        }

                        // A wrong password shows a fresh popup flagged with the decryption error,
                        // and the loop repeats. The old password is cleared first: the popup
                        // delivers the new one before it closes.
                        _passcode = null;
                        decryptPasswordPopupViewModel = new UnlockContentPopupViewModel(_logger);
                        decryptPasswordPopupViewModel.ShowBackupDecryptionError = true;
                        dialogResult =
                            await _dialogService.ShowDialogAsync(this, decryptPasswordPopupViewModel);

                        // After the empty-password message, continue returns to the top of the
                        // loop, which then finds the empty string and breaks.
                        if (dialogResult == null)
                        {
                            MessengerInstance.Send(new DecryptBackupMessage(string.Empty));
                            continue;
                        }
                    }
                    catch (OperationCanceledException)
                    {
                        // The failure flag makes the method return before any navigation or
                        // decryption.
                        _logger.Info("User has cancelled the backup decryption by clicking on the cancel btn.");
                        _failed = true;
                        break;
                    }
                }

                if (_failed)
                {
                    return;
                }

                // when canceled with 'cancel' or by closing the popup, the _passcode will be set to an empty string
                if (_passcode == string.Empty)
                {
                    // An empty password means the user gave up, so the shell returns to its first
                    // tab instead of decrypting.
                    ServiceLocator.Current.GetInstance<ShellViewModel>().GoToFirstTab();
                    return;
                }

                // Subscribed just before decrypting and removed in the finally block. Without the
                // removal, each reload would add another handler to the manager's event.
                _appledeviceManager.DecryptDeviceProcessProgressUpdated +=
                    DecryptProcessProgressUpdated;

                try
                {
                    DirectoryInfo decryptBackupLocation = await _appledeviceManager.DecryptIphoneBackupAsync(_recoveryStateViewModel.BackupLocation,
                        _passcode, _recoveryStateViewModel.ScanDescription.ScanTypes,
                        _recoveryStateViewModel.ScanDescription.DeviceOsVersion, _cancelBackupCancellationTokenSource.Token, false);

                    // The scan description and the shared state both take the decrypted directory,
                    // so later steps read the decrypted copy. The scan is then recorded with that
                    // location.
                    _recoveryStateViewModel.ScanDescription.BackupLocation = decryptBackupLocation.ToString();
                    _recoveryStateViewModel.BackupLocation = decryptBackupLocation;

                    await _manifestProvider.AddSavedScanAsync(_recoveryStateViewModel.ScanDescription, decryptBackupLocation);
                }
                catch (OperationCanceledException ex)
                {
                    _failed = true;
                    _logger.ErrorException("User has cancelled the backup decryption by clicking on the cancel btn.", ex);
                }
                catch (BackupClientException ex)
                {
                    _failed = true;
                    _logger.ErrorException(ex.Message, ex);
                }
                catch (Exception exception)
                {
                    _failed = true;
                    _logger.ErrorException(exception.Message, exception);
                }
                finally
                {
                    _appledeviceManager.DecryptDeviceProcessProgressUpdated -= DecryptProcessProgressUpdated;

                    // Next is enabled only when decryption ran without any exception. Any failure
                    // leaves IsDecryptionCompleted false.
                    if (!_failed)
                    {
                        IsDecryptionCompleted = true;
                    }
                }
            }
        }

        /// <summary>
        /// The token is cancelled first, so that validation or decryption still running stops
        /// before the base cancel logic runs.
        /// </summary>
        public override Task OnStepCancelTask()
        {
            CancelBackupTask();
            return base.OnStepCancelTask();
        }

        #endregion

        private void CancelBackupTask()
        {
            _cancelBackupCancellationTokenSource?.Cancel();
        }
        /// <summary>
        /// Called for each progress event raised while decryption is subscribed, and copies the
        /// reported progress, cast to int, into the bound percentage.
        /// </summary>
        private void DecryptProcessProgressUpdated(object sender,
            DecryptDeviceProcessProgressUpdatedEventArgs progressUpdatedEventArgs)
        {
            DecryptionProgressPercentage = (int)progressUpdatedEventArgs.Progress;
        }
    }
}
