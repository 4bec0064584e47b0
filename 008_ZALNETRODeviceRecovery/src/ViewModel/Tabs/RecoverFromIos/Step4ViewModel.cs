/*
 * Drives the step of iOS recovery that makes a local backup of the connected device and verifies
 * it. When the step loads, a non-trial license first has to accept the device, which may mean
 * registering it in a free slot. A retry loop then checks whether backups are encrypted, gets a
 * passcode through a popup and message round trip, and downloads the backup into a scan folder,
 * decrypting it when needed. Two cancellation sources, a shared file counter that doubles as a
 * "fetch ended" signal, and the `_passcode` and `_triggerNewScanDueToSpaceIssue` fields tie the
 * loop to message handlers, device events and cancel requests.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Command;
using ZALNETRO.AppleDevice.Device;
using ZALNETRO.AppleDevice.DeviceDetector;
using ZALNETRO.AppleDevice.Exceptions;
using ZALNETRO.DeviceLicenseManagement;
using ZALNETRO.DeviceRecovery.Messages;
using ZALNETRO.DeviceRecovery.ViewModel.Popups;
using ZALNETRO.Enums;
using ZALNETRO.Enums.RecoveryLibWrapper;
using ZALNETRO.Infrastructure.Data;
using ZALNETRO.Infrastructure.Exceptions;
using ZALNETRO.Infrastructure.Settings;
using ZALNETRO.Infrastructure.Settings.EnigmaRecovery;
using ZALNETRO.MVVM.Messages;
using ZALNETRO.MVVM.ViewModel;
using ZALNETRO.RecoveryLib;
using ZALNETRO.RecoveryLib.Data;
using ZALNETRO.Tracking;
using ZALNETRO.UIComponents.Extensions;
using ZALNETRO.Utils;
using MvvmDialogs;
using Ninject.Extensions.Logging;
using ED.Shared.Utils;

namespace ZALNETRO.DeviceRecovery.ViewModel.Tabs.RecoverFromIos
{
    public class Step4ViewModel : TabStepViewModelBase
    {
        /// <summary>
        /// Sentinel written into `_filesDLFromBackupCount` when a fetch ends in failure or user
        /// cancel. `CancelBackupTask` polls until the counter equals this value before deleting
        /// partial data, so every failure path of `DoFetchBackup` must set it.
        /// </summary>
        private const int CancellationCode = -2;

        private readonly IUsbDeviceDetector _usbDeviceDetector;
        private readonly ILicensing _licensing;
        private readonly RecoveryStateViewModel _recoveryState;
        private readonly IAppleDeviceManager _appleDeviceManager;
        private readonly ILicenseInfoViewModel _licenseInfoViewModel;
        private readonly IDialogService _dialogService;
        private readonly IManifestProvider _manifestProvider;
        private readonly ISoftwareSettings<EnigmaRecoverySettings> _enigmaRecoverySoftwareSettings;
        private readonly IMixPanelAnalyticsApi _mixPanelAnalyticsApi;
        private ShellViewModel _shellViewModel;
        private BackupSource _backupSource;
        private bool _isNoConnectionPopupViewShown;
        private bool _isDeviceBackupCompleted;
        private RelayCommand _nextStepCommand;
        private RelayCommand _navigateBackCommand;
        private ICommand _newDevicePromptCloseCommand;
        private bool _isBackupEncrypted;
        private bool _isDecrypting;
        private bool _isHavingSyncedMediaToBackup;
        /// <summary>
        /// Holds the number of files the last download reported, the count passed by the
        /// cancel-download event, 0 after a reset, or `CancellationCode` once a failed fetch has
        /// finished.
        /// </summary>
        private long _filesDLFromBackupCount;
        private int _scanProgressPercentage;
        private EventHandler<UsbDevicePluggedInOutEventArgs> _onDeviceDisconnectedHandler;
        /// <summary>
        /// Cancelled only by `CancelDownloadBackup`. `DoFetchBackup` reads its cancellation as a
        /// finished download, not as a failure.
        /// </summary>
        private CancellationTokenSource _downloadBackupCancellationTokenSource;
        /// <summary>
        /// Cancelled by `CancelBackupTask`, meaning a user or unplug cancel. It is replaced with a
        /// new source before each backup attempt, and the retry loop in `ExecuteOnLoad` stops once
        /// it is cancelled.
        /// </summary>
        private CancellationTokenSource _cancelBackupCancellationTokenSource;
        /// <summary>
        /// Filled only by the `DecryptBackupMessage` handler. A null value means "still waiting",
        /// an empty string means the unlock was abandoned, and any other value is a passcode to
        /// validate.
        /// </summary>
        private string _passcode;
        /// <summary>
        /// Set when the user picks a new drive after a space problem. It is cleared at the start of
        /// each `DoFetchBackup` and by `CancelBackupTask`, and it keeps the retry loop in
        /// `InitiateBackupProcess` running.
        /// </summary>
        private bool _triggerNewScanDueToSpaceIssue;
        /// <summary>
        /// Scan types captured on step entry. They are restored after a successful fetch replaces
        /// the shared scan description.
        /// </summary>
        private ScanType _selectedScanType;
        private bool _isIncremental;
        private string _incrementalBackupFolder;
        private DirectoryInfo _backupLocation;

        /// <summary>
        /// True only when the parent tab's Tag renders exactly as "CaseIncrementalBackup".
        /// Encrypted backups are rejected in that case.
        /// </summary>
        public bool IsIncrementalBackupCase => ParentTab.Tag != null && ParentTab.Tag.ToString() == "CaseIncrementalBackup";

        public BackupSource BackupSource
        {
            get => _backupSource;
            set => Set(() => BackupSource, ref _backupSource, value);
        }

        public bool IsBackupEncrypted
        {
            get => _isBackupEncrypted;
            set => Set(() => IsBackupEncrypted, ref _isBackupEncrypted, value);
        }

        public bool IsDecrypting
        {
            get => _isDecrypting;
            set => Set(() => IsDecrypting, ref _isDecrypting, value);
        }

        public bool IsHavingSyncedMediaToBackup
        {
            get => _isHavingSyncedMediaToBackup;
            set => Set(() => IsHavingSyncedMediaToBackup, ref _isHavingSyncedMediaToBackup, value);
        }

        public int ScanProgressPercentage
        {
            get => _scanProgressPercentage;
            set => Set(() => ScanProgressPercentage, ref _scanProgressPercentage, value);
        }

        public bool IsDeviceBackupCompleted
        {
            get => _isDeviceBackupCompleted;
            // The setter also raises CanExecuteChanged, so the bound Next button becomes enabled
            // or disabled as soon as the flag changes.
            set
            {
                Set(() => IsDeviceBackupCompleted, ref _isDeviceBackupCompleted, value);
                NextStepCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Created lazily on first access. It can run only after a backup has completed.
        /// </summary>
        public override RelayCommand NextStepCommand => _nextStepCommand ?? (_nextStepCommand = new RelayCommand(
            () => ParentTab.StepForward(),
            () => IsDeviceBackupCompleted));

        /// <summary>
        /// While a backup runs, a confirmation popup is shown first. Only an explicit true result
        /// cancels the backup and returns to the first step; false or a closed dialog (null) leaves
        /// everything running.
        /// </summary>
        public override RelayCommand NavigateBackCommand => _navigateBackCommand ?? (_navigateBackCommand = new RelayCommand(
          async () =>
          {
              if (IsBusy)
              {
                  bool? result = await _dialogService.ShowDialogAsync(this, new StopScanConfirmationPopupViewModel(_logger));

                  if (result.HasValue && result.Value)
                  {
                      await CancelBackupTask();
                      ParentTab.GoToFirstStep();
                  }
              }
              else
              {
                  ParentTab.GoToFirstStep();
              }
          }));

        /// <summary>
        /// Runs the license gate and then the backup loop. Each early return leaves
        /// `IsDeviceBackupCompleted` false, so Next stays disabled.
        /// </summary>
        protected override async Task ExecuteOnLoad()
        {
            var shellViewModel = ServiceLocator.Current.GetInstance<ShellViewModel>();

            try
            {
                // An incremental case with an already encrypted backup is refused before any
                // license or device work.
                if (IsIncrementalBackupCase)
                {
                    if (IsBackupEncrypted)
                    {
                        EncryptedDeviceNotCompatibleWithIncBackupViewModel popup =
                            new EncryptedDeviceNotCompatibleWithIncBackupViewModel(_logger);

                        await _dialogService.ShowDialogAsync(shellViewModel, popup);

                        return;
                    }
                }

                _cancelBackupCancellationTokenSource = new CancellationTokenSource();

                // In trial, the slot checks are skipped and the backup starts directly.
                if (_licenseInfoViewModel.Mode != LicenseMode.Trial)
                {
                    // An empty or missing device UDID ends the load here; nothing is registered or
                    // backed up.
                    if (!string.IsNullOrEmpty(_recoveryState?.Device?.DeviceUniqueIdentifier))
                    {
                        string deviceEncryptedUserId = EncryptedDeviceUserId.Generate(_recoveryState.Device.DeviceUniqueIdentifier);
                        if (!await _licensing.IsDeviceRegisteredAsync(deviceEncryptedUserId))
                        {
                            int? numberOfSlotsAvailable = await _licensing.GetSlotAvailableNumberAsync();
                            // The slot count is nullable; a null count compares as not greater
                            // than 0 and falls into the "no slots" branch.
                            if (numberOfSlotsAvailable > 0)
                            {
                                string newDeviceInfo = null;
                                if (_licenseInfoViewModel.Mode == LicenseMode.Single)
                                    newDeviceInfo = GetLocalizedString("NewDevicePromptPopupMainMessageForSingleLicense");
                                if (_licenseInfoViewModel.Mode == LicenseMode.Multi ||
                                    _licenseInfoViewModel.Mode == LicenseMode.Professional)
                                {
                                    int mode = (int) _licenseInfoViewModel.Mode;
                                    // The localized format receives the mode name, its integer
                                    // value and the free slot count as arguments 0, 1 and 2.
                                    newDeviceInfo = string.Format(GetLocalizedString("NewDevicePromptPopupMainMessageForMultiProLicense"), _licenseInfoViewModel.Mode,
                                        mode, numberOfSlotsAvailable);
                                }

                                var newDevicePromptPopupViewModel =
                                    new NewDevicePromptPopupViewModel(_logger) {NewDeviceInfo = newDeviceInfo};

                                bool? promptUserRegisterNewDevice = await _dialogService.ShowDialogAsync(
                                    shellViewModel, newDevicePromptPopupViewModel);

                                // Only an explicit true registers the device; false or a dismissed
                                // dialog (null) ends the load.
                                if (promptUserRegisterNewDevice != null && promptUserRegisterNewDevice.Value)
                                {
                                    if (await _licensing.RegisterDeviceAsync(deviceEncryptedUserId))
                                    {
                                        // Update information about used slots
                                        _licenseInfoViewModel.AvailableSlots = await _licensing.GetSlotAvailableNumberAsync();
                                    }
                                    else
                                    {
                                        return;
                                    }
                                }
                                else
                                {
                                    return;
                                }
                            }
                            else
                            {
                                if (_licenseInfoViewModel.Mode == LicenseMode.Professional )
                                {
                                    // Prevent overriden popup
                                    return;
                                }
                                else
                                {
                                    // For other paid modes, the user may accept the exceeded-count
                                    // popup to open the global activation popup. Either way, the
                                    // load ends without a backup.
                                    bool? result = await _dialogService.ShowDialogAsync(shellViewModel,
                                        new DeviceCountExceededPopupViewModel(_logger, _licenseInfoViewModel));

                                    if (result != null && result.Value)
                                    {
                                        MessengerInstance.Send(new GlobalOpenPopupMessage(GlobalOpenPopupMessage.PopupType.Activate));
                                    }
                                }

                                return;
                            }
                        }
                    }
                    else
                    {
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in the license gate is logged and stops the step before a backup
                // starts.
                _logger.ErrorException(ex.Message, ex);
                return;
            }

            string deviceUdid = _recoveryState?.Device?.DeviceUniqueIdentifier;

            #region fetch backup and exception handling

            // In trial mode with no device selected, this skips the whole backup and the step
            // stays incomplete.
            if (_recoveryState?.Device != null)
            {
                bool backupSuccess = false;

                // Repeats until an attempt succeeds. `continue` inside a do-while jumps to the
                // `!backupSuccess` test, which is still false there, so every handled device error
                // starts a fresh attempt.
                do
                {
                    // `CancelBackupTask` cancels this source, which ends the loop at the start of
                    // the next pass.
                    if (_cancelBackupCancellationTokenSource != null &&
                        _cancelBackupCancellationTokenSource.IsCancellationRequested)
                    {
                        break;
                    }

                    // Each device error type is caught into its own variable, so the awaited
                    // analytics call runs outside the catch blocks.
                    DeviceNoDeviceException deviceNoDeviceException = null;
                    DeviceUnknownErrorException deviceUnknownErrorException = null;
                    DeviceServiceLimitException deviceServiceLimitException = null;
                    DevicePincodeLockedException devicePincodeLockedException = null;

                    bool exceptionRaised = false;
                    Exception tmpException = null;

                    try
                    {
                        IsBackupEncrypted = await _appleDeviceManager.QueryIphoneBackupEncryptedAsync(deviceUdid);
                    }
                    catch (DeviceNoDeviceException ex)
                    {
                        deviceNoDeviceException = ex;
                    }
                    catch (DeviceUnknownErrorException ex)
                    {
                        deviceUnknownErrorException = ex;
                    }
                    catch (DeviceServiceLimitException ex)
                    {
                        deviceServiceLimitException = ex;
                    }
                    catch (DevicePincodeLockedException ex)
                    {
                        devicePincodeLockedException = ex;
                    }
                    catch (DeviceTrustCertificateException ex)
                    {
                        // A trust-certificate error is not reported to analytics; it goes straight
                        // to the handling below.
                        exceptionRaised = true;
                        tmpException = ex;
                    }

                    if (deviceNoDeviceException != null)
                    {
                        await _mixPanelAnalyticsApi.PublishLibMobileException(deviceNoDeviceException.Message);

                        exceptionRaised = true;
                        tmpException = deviceNoDeviceException;
                        deviceNoDeviceException = null;
                    }
                    else if (deviceUnknownErrorException != null)
                    {
                        await _mixPanelAnalyticsApi.PublishLibMobileException(deviceUnknownErrorException.Message);

                        exceptionRaised = true;
                        tmpException = deviceUnknownErrorException;
                        deviceUnknownErrorException = null;
                    }
                    else if (deviceServiceLimitException != null)
                    {
                        await _mixPanelAnalyticsApi.PublishLibMobileException(deviceServiceLimitException.Message);

                        exceptionRaised = true;
                        tmpException = deviceServiceLimitException;
                        deviceServiceLimitException = null;
                    }
                    else if (devicePincodeLockedException != null)
                    {
                        await _mixPanelAnalyticsApi.PublishLibMobileException(devicePincodeLockedException.Message);

                        exceptionRaised = true;
                        tmpException = devicePincodeLockedException;
                        devicePincodeLockedException = null;
                    }

                    if (exceptionRaised)
                    {
                        if (tmpException is DeviceNoDeviceException || tmpException is DeviceUnknownErrorException || tmpException is DeviceServiceLimitException)
                        {
                            var generalExceptionHandlingPopup = new DeviceGeneralExceptionHandlingPopupViewModel(_logger)
                            {
                                GeneralExceptionHandlingPopupExceptionTitle = GetLocalizedString("DeviceGeneralExceptionHandlingPopupRebootTitle"),
                                GeneralExceptionHandlingPopupExceptionMessage = GetLocalizedString("RecoverFromDeviceTabRebootDevice")
                            };

                            // The popup is shown only while the shell's current step is of this
                            // type, so it does not appear over another screen. The retry happens
                            // either way.
                            if (_shellViewModel.CurrentTab.CurrentStep.GetType() == GetType())
                            {
                                await _dialogService.ShowDialogAsync(this, generalExceptionHandlingPopup);
                            }

                            continue;
                        }
                        else if (tmpException is DevicePincodeLockedException)
                        {
                            var generalExceptionHandlingPopup = new DeviceGeneralExceptionHandlingPopupViewModel(_logger)
                            {
                                GeneralExceptionHandlingPopupExceptionTitle = GetLocalizedString("DeviceGeneralExceptionHandlingPopupPincodeProtectedTitle"),
                                GeneralExceptionHandlingPopupExceptionMessage = GetLocalizedString("RecoverFromDeviceTabDevicePincodeProtected")
                            };

                            if (_shellViewModel.CurrentTab.CurrentStep.GetType() == GetType())
                            {
                                await _dialogService.ShowDialogAsync(this, generalExceptionHandlingPopup);
                            }

                            continue;
                        }
                        else if (tmpException is DeviceTrustCertificateException)
                        {
                            // For a trust error, the device's .plist named after its UDID is
                            // deleted from the lockdown folder under common application data, and
                            // the flow goes back to the step named "RecoverFromIosStep3". If the
                            // delete throws, the loop retries instead.
                            try
                            {
                                string driverProgramDataApplePath = Environment.GetFolderPath(
                                    Environment.SpecialFolder.CommonApplicationData) + @"\Apple\lockdown\";
                                string plistFileName = Path.Combine(driverProgramDataApplePath, deviceUdid + ".plist");

                                if (File.Exists(plistFileName))
                                {
                                    File.Delete(plistFileName);
                                }

                                ParentTab.GoToStepByName("RecoverFromIosStep3");
                                return;
                            }
                            catch
                            {
                                continue;
                            }
                        }

                        continue;
                    }

                    if (IsBackupEncrypted)
                    {
                        if (IsIncrementalBackupCase)
                        {
                            EncryptedDeviceNotCompatibleWithIncBackupViewModel popup =
                                new EncryptedDeviceNotCompatibleWithIncBackupViewModel(_logger);

                            if (_shellViewModel.CurrentTab.CurrentStep.GetType() == GetType())
                            {
                                await _dialogService.ShowDialogAsync(this, popup);
                            }

                            ParentTab.GoToFirstStep();
                            return;
                        }

                        // Each attempt gets a new cancel source, so a previously cancelled one
                        // cannot stop this attempt.
                        _cancelBackupCancellationTokenSource = new CancellationTokenSource();

                        UnlockContentPopupViewModel viewModel = new UnlockContentPopupViewModel(_logger)
                        {
                            ShowBackupDecryptionError = false
                        };

                        bool? unlockResult = await _dialogService.ShowDialogAsync(this, viewModel);

                        // A dialog closed with no result sends an empty passcode. The wait loop
                        // below reads that as abandon, and the step returns to the first step.
                        if (!unlockResult.HasValue)
                        {
                            MessengerInstance.Send(new DecryptBackupMessage(string.Empty));
                        }

                        bool cancelled = false;

                        while (true)
                        {
                            // Polls every 2000 ms with no timeout, until the
                            // `DecryptBackupMessage` handler sets `_passcode`.
                            while (_passcode == null)
                            {
                                await Task.Delay(2000);
                            }

                            if (_passcode == string.Empty)
                            {
                                break;
                            }

                            try
                            {
                                bool passcodeIsValid = await _appleDeviceManager.ValidateDevicePasscodeAsync(_recoveryState.Device.DeviceUniqueIdentifier, _passcode);
                                if (passcodeIsValid)
                                {
                                    break;
                                }

                                // Asks again and shows the decryption error. The old passcode is
                                // cleared first: the popup delivers the new one before it closes.
                                _passcode = null;
                                viewModel = new UnlockContentPopupViewModel(_logger)
                                {
                                    ShowBackupDecryptionError = true,
                                };
                                unlockResult = await _dialogService.ShowDialogAsync(this, viewModel);

                                if (!unlockResult.HasValue)
                                {
                                    MessengerInstance.Send(new DecryptBackupMessage(string.Empty));
                                }
                            }
                            catch (OperationCanceledException)
                            {
                                _logger.Info(
                                    @"User has cancelled the backup decryption by clicking on the cancel btn.");
                                cancelled = true;
                                break;
                            }
                        }

                        if (cancelled)
                        {
                            return;
                        }

                        if (_passcode == string.Empty)
                        {
                            ParentTab.GoToFirstStep();
                            return;
                        }

                        // `_passcode` is still set at this point and is used later by
                        // `DoFetchBackup` to decrypt the downloaded backup.
                        backupSuccess = await InitiateBackupProcess(_cancelBackupCancellationTokenSource);
                    }
                    else
                    {
                        _cancelBackupCancellationTokenSource = new CancellationTokenSource();

                        backupSuccess =
                            await InitiateBackupProcess(_cancelBackupCancellationTokenSource);
                    }

                } while (!backupSuccess);

                // Prevent previous steps to cancel
                CanGoToPreviousStep = false;

                // After a cancel, the loop exits with `backupSuccess` false, so the step stays
                // incomplete even though going back is now disabled.
                IsDeviceBackupCompleted = backupSuccess;
            }

            #endregion
        }

        /// <summary>
        /// Runs one backup attempt inside a fresh scan folder, times it, and reports the result to
        /// analytics. Returns true only if `DoFetchBackup` succeeded.
        /// </summary>
        private async Task<bool> InitiateBackupProcess(CancellationTokenSource cancellationTokenSource)
        {
            if (_recoveryState.Device == null)
            {
                return false;
            }

            var measurePerformance = ServiceLocator.Current.GetInstance<IMeasureTimePerformance>();
            measurePerformance.Init();
            measurePerformance.Start();

            ScanProgressPercentage = 0;
            // The scan folder is named after a new GUID. Its name is parsed back into `ScanId`, so
            // the folder name must stay a valid GUID string.
            DirectoryInfo backupScanFolder = FolderUtils.GetScanFolderForEnigmaRecovery(Guid.NewGuid());
            _recoveryState.ScanDescription.ScanId = new Guid(backupScanFolder.Name);

            // The user's custom drive is used only when HasUserCustomDriveForScanSession is set;
            // otherwise null selects the default backups folder.
            bool backupSuccess = await DoFetchBackup(backupScanFolder,
                _enigmaRecoverySoftwareSettings.Settings.HasUserCustomDriveForScanSession
                    ? _enigmaRecoverySoftwareSettings.Settings.UserCustomDriveForScanSession
                    : null, cancellationTokenSource);

            // A user cancel during the fetch skips the retry and analytics steps. It resets the
            // counter and sends a progress message with false.
            if (cancellationTokenSource.IsCancellationRequested)
            {
                MessengerInstance.Send(new DownloadOrDeviceBackupProgressMessage(false));
                _filesDLFromBackupCount = 0;

                return false;
            }

            // Retries on the user-chosen drive only while a new-drive message has set the flag
            // since the last `DoFetchBackup` started, because each fetch clears the flag at its
            // start.
            while (_triggerNewScanDueToSpaceIssue && !backupSuccess)
            {
                backupScanFolder = FolderUtils.GetScanFolderForEnigmaRecovery(Guid.NewGuid());
                _recoveryState.ScanDescription.ScanId = new Guid(backupScanFolder.Name);

                backupSuccess = await DoFetchBackup(backupScanFolder,
                    _enigmaRecoverySoftwareSettings.Settings.UserCustomDriveForScanSession, cancellationTokenSource);
            }

            string duration = measurePerformance.GetElapsedTime();
            // With no scan description, the size is reported as "0"; otherwise the size is
            // formatted and the encryption flag is copied onto the description.
            if (_recoveryState.ScanDescription == null)
            {
                await _mixPanelAnalyticsApi.PublishDeviceBackupStatus(backupSuccess, duration, "0", _filesDLFromBackupCount);
            }
            else
            {
                var backupSizeFormatted =
                    FormatUtils.FormatFileSize(_recoveryState.ScanDescription.Size);

                await _mixPanelAnalyticsApi.PublishDeviceBackupStatus(backupSuccess, duration, backupSizeFormatted,
                    _filesDLFromBackupCount);

                _recoveryState.ScanDescription.IsEncrypted = IsBackupEncrypted;
            }

            return backupSuccess;
        }

        /// <summary>
        /// Downloads the device backup into an incremental, per-device or temporary folder,
        /// decrypts it if needed, and on success saves and reloads the scan description from
        /// `scanRoot`. Every failure path sends a UI message or analytics event, marks the fetch
        /// with `CancellationCode`, and runs `CancelBackupTask`.
        /// </summary>
        private async Task<bool> DoFetchBackup(DirectoryInfo scanRoot, string backupPartitionPath,
            CancellationTokenSource cancellationTokenSource)
        {
            // Clears the per-attempt location state first, so the cleanup in `CancelBackupTask`
            // sees only this attempt's folders.
            _isIncremental = false;
            _incrementalBackupFolder = null;
            _backupLocation = null;
            _triggerNewScanDueToSpaceIssue = false;

            if (cancellationTokenSource.IsCancellationRequested)
            {
                return false;
            }

            _filesDLFromBackupCount = 0;

            bool backupFailed = false;

            string deviceUdid = _recoveryState.Device.DeviceUniqueIdentifier;

            _backupLocation = string.IsNullOrEmpty(backupPartitionPath)
                ? FolderUtils.GetEnigmaiTunesBackupsFolder()
                : FolderUtils.GetEnigmaiTunesBackupsFolder(backupPartitionPath);

            DirectoryInfo backupDeviceFolder = new DirectoryInfo(Path.Combine(_backupLocation.FullName, _recoveryState.Device.DeviceUniqueIdentifier));
            // Incremental mode applies only to unencrypted backups. Encrypted backups always go to
            // a temporary folder.
            if (_enigmaRecoverySoftwareSettings.Settings.IsIncrementalBackupActivated &&
                IsBackupEncrypted == false)
            {
                // Incremental mode applies only when a valid backup already exists in the device
                // folder named after the UDID.
                _isIncremental = Directory.Exists(backupDeviceFolder.FullName) &&
                                 FolderUtils.IsiTunesBackupFolderValid(backupDeviceFolder.FullName);

                if (_isIncremental)
                {
                    // The new increment goes beside the device folder, named "<device folder
                    // path>_<current Unix seconds>", so each run gets a distinct sibling folder.
                    _incrementalBackupFolder =
                        $"{backupDeviceFolder}_{(long) TimeUtils.DateTimeToUnixTime(DateTime.Now)}";

                    _backupLocation = backupDeviceFolder;

                    #region Update existing backups metric

                    try
                    {
                        // Counts the directories in the default backups folder whose path contains
                        // the UDID, which covers the base device folder and its timestamped
                        // increments. A failure here is only logged and does not stop the backup.
                        int enigmaBackupCount = Directory.GetDirectories(
                            FolderUtils.GetEnigmaiTunesBackupsFolder().FullName).Count(x =>
                            x.Contains(deviceUdid));

                        await _mixPanelAnalyticsApi.IncrementalBackupAboutToStart(enigmaBackupCount);
                    }
                    catch (Exception ex)
                    {
                        _logger.Info("Could not send the mixpanel event named IncrementalBackupAboutToStart");
                        _logger.ErrorException(ex.Message, ex);
                    }

                    #endregion
                }
                else
                {
                    _backupLocation = _backupLocation.CreateSubdirectory(_recoveryState.Device.DeviceUniqueIdentifier);
                }
            }
            else
            {
                // The folder name is a new GUID in "D" format, a 36-character hyphenated string,
                // under the system temp path.
                _backupLocation = new DirectoryInfo(Path.GetTempPath()).CreateSubdirectory(Guid.NewGuid().ToString("D"));
            }

            try
            {
                IsBusy = true;

                _downloadBackupCancellationTokenSource = new CancellationTokenSource();

                _isDecrypting = false;

                // The progress handlers are removed only in `OnStepExited`, not at the end of this
                // method.
                _appleDeviceManager.DownloadBackupProcessProgressUpdated += DownloadProgressUpdated;
                _appleDeviceManager.DownloadSyncedPicturesProgressUpdated += DownloadSyncedMediaUpdated;

                // The linked token fires if either the user cancel source or the cancel-download
                // source is cancelled, and the resulting `OperationCanceledException` is told
                // apart by the outer catch.
                using (
                    var linkedCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationTokenSource.Token,
                        _downloadBackupCancellationTokenSource.Token))
                {
                    // No data type selects synced media, so it is never included.
                    _filesDLFromBackupCount = await _appleDeviceManager.DownloadBackupAsync(deviceUdid,
                        _recoveryState.ScanDescription.DeviceOsVersion, _isIncremental, _backupLocation.FullName,
                        _incrementalBackupFolder, linkedCts.Token, false
                    );
                }

                try
                {
                    using (
                        var linkedCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationTokenSource.Token,
                            _downloadBackupCancellationTokenSource.Token))
                    {
                        if (IsBackupEncrypted)
                        {
                            _appleDeviceManager.DecryptDeviceProcessProgressUpdated += DecryptDeviceProcessProgressUpdated;

                            StepEnumName = StepNamesEnum.DecryptingBackupStepName;
                            IsDecrypting = true;
                            ScanProgressPercentage = 0;

                            DirectoryInfo encryptedBackupLocation = _backupLocation;

                            // Decryption runs on the thread pool and returns the folder of
                            // decrypted data. The encrypted download is then deleted, and
                            // `_backupLocation` points at the decrypted copy.
                            _backupLocation = await Task.Run(() => _appleDeviceManager.DecryptIphoneBackupAsync(_backupLocation, _passcode,
                                _recoveryState.ScanDescription.ScanTypes, _recoveryState.ScanDescription.DeviceOsVersion,
                                linkedCts.Token, false));

                            await _appleDeviceManager.DeleteBackupDataAsync(encryptedBackupLocation, false);
                        }
                    }

                    // A download that yielded zero files counts as a failure even though no
                    // exception was thrown.
                    backupFailed = _filesDLFromBackupCount == 0;
                }
                catch (NotEnoughSpaceException ex)
                {
                    backupFailed = true;

                    // Gives the root of the system volume, for example "C:\", for the
                    // not-enough-space message.
                    string systemVolumeName = Path.GetPathRoot(Environment.SystemDirectory);

                    string formattedExpectedFreeSpace;

                    // When the exception reports 0 expected bytes, a fallback of 16 × 10^9 =
                    // 16,000,000,000 bytes is formatted instead. The raw `FreeSpaceExpected` value
                    // (0) is still sent in the message.
                    if (ex.FreeSpaceExpected == 0)
                    {
                        formattedExpectedFreeSpace = FormatUtils.FormatFileSize(16 * (ulong) Math.Pow(10, 9));
                    }
                    else
                    {
                        formattedExpectedFreeSpace = FormatUtils.FormatFileSize((ulong) ex.FreeSpaceExpected);
                    }
                    MessengerInstance.Send(new DeviceBackupExceptionMessage(DeviceBackupExceptionMessage.DeviceBackupExceptionType.NotEnoughSpace, systemVolumeName, ex.FreeSpaceExpected, formattedExpectedFreeSpace));
                    await _mixPanelAnalyticsApi.PublishDeviceBackupStatus(false, "0", "0", 0, ex.Message);

                    return false;
                }
                finally
                {
                    // Runs whether or not decryption happened, so the decrypt handler added above
                    // is removed after each attempt.
                    _appleDeviceManager.DecryptDeviceProcessProgressUpdated -= DecryptDeviceProcessProgressUpdated;
                }
            }
            catch (DeviceNoDeviceException ex)
            {
                await _mixPanelAnalyticsApi.PublishLibMobileException(ex.Message);

                backupFailed = true;
                // Download-time device errors are shown through a messenger popup request, unlike
                // the direct dialogs used in `ExecuteOnLoad`, and are not retried here.
                MessengerInstance.Send(new OpenPopupMessage(OpenPopupMessage.PopupType.GeneralExceptionDialog, GetLocalizedString("DeviceGeneralExceptionHandlingPopupRebootTitle"), GetLocalizedString("RecoverFromDeviceTabRebootDevice")));

                return false;
            }
            catch (DeviceUnknownErrorException ex)
            {
                await _mixPanelAnalyticsApi.PublishLibMobileException(ex.Message);

                backupFailed = true;
                MessengerInstance.Send(new OpenPopupMessage(OpenPopupMessage.PopupType.GeneralExceptionDialog, GetLocalizedString("DeviceGeneralExceptionHandlingPopupRebootTitle"), GetLocalizedString("RecoverFromDeviceTabRebootDevice")));

                return false;
            }
            catch (DeviceServiceLimitException ex)
            {
                await _mixPanelAnalyticsApi.PublishLibMobileException(ex.Message);

                backupFailed = true;
                MessengerInstance.Send(new OpenPopupMessage(OpenPopupMessage.PopupType.GeneralExceptionDialog, GetLocalizedString("DeviceGeneralExceptionHandlingPopupRebootTitle"), GetLocalizedString("RecoverFromDeviceTabRebootDevice")));

                return false;
            }
            catch (NotEnoughSpaceException ex)
            {
                await _mixPanelAnalyticsApi.PublishDeviceBackupStatus(false, "0", "0", 0, ex.Message);

                backupFailed = true;

                string systemVolumeName = Path.GetPathRoot(Environment.SystemDirectory);

                string formattedExpectedFreeSpace;

                if (ex.FreeSpaceExpected == 0)
                {
                    formattedExpectedFreeSpace = FormatUtils.FormatFileSize(16 * (ulong) Math.Pow(10, 9));
                }
                else
                {
                    formattedExpectedFreeSpace = FormatUtils.FormatFileSize((ulong) ex.FreeSpaceExpected);
                }
                MessengerInstance.Send(new DeviceBackupExceptionMessage(DeviceBackupExceptionMessage.DeviceBackupExceptionType.NotEnoughSpace, systemVolumeName, ex.FreeSpaceExpected, formattedExpectedFreeSpace));

                return false;
            }
            catch (DevicePincodeLockedException ex)
            {
                await _mixPanelAnalyticsApi.PublishLibMobileException(ex.Message);

                backupFailed = true;
                MessengerInstance.Send(new OpenPopupMessage(OpenPopupMessage.PopupType.GeneralExceptionDialog, GetLocalizedString("DeviceGeneralExceptionHandlingPopupPincodeProtectedTitle"), GetLocalizedString("RecoverFromDeviceTabDevicePincodeProtected")));

                return false;
            }
            catch (OperationCanceledException)
            {
                // If the user source was cancelled, this is a real cancel and a failure. Otherwise
                // only the cancel-download source fired, and the download is treated as finished:
                // true is returned, and the finally block saves the scan with the count that event
                // stored.
                if (cancellationTokenSource.IsCancellationRequested)
                {
                    _logger.Info(@"User has cancelled the backup by clicking on the cancel btn.");

                    backupFailed = true;

                    _filesDLFromBackupCount = CancellationCode;

                    return false;
                }
                else
                {
                    _logger.Info(@"Backup download cancelled.");

                    return true;
                }
            }
            catch (Exception ex)
            {
                await _mixPanelAnalyticsApi.PublishDeviceBackupStatus(false, "0", "0", 0, ex.Message);

                backupFailed = true;

                return false;
            }
            finally
            {
                // The success work here runs even when a catch has already chosen the return
                // value. The true returned by the cancel-download branch therefore still saves the
                // scan.
                IsBusy = false;

                if (!backupFailed)
                {
                    // For encrypted backups, the decrypted folder is recorded. For incremental
                    // backups, the new timestamped folder is recorded, while `AddSavedScanAsync`
                    // still receives `_backupLocation`, the device folder.
                    if (IsBackupEncrypted)
                    {
                        _recoveryState.ScanDescription.BackupLocation = _backupLocation.FullName;
                        _recoveryState.ScanDescription.IsEncrypted = true;
                        _recoveryState.BackupLocation = _backupLocation;
                    }
                    else
                    {
                        if (_enigmaRecoverySoftwareSettings.Settings.IsIncrementalBackupActivated &&
                            _isIncremental)
                        {
                            _recoveryState.ScanDescription.BackupLocation = _incrementalBackupFolder;
                            _recoveryState.BackupLocation = new DirectoryInfo(_incrementalBackupFolder);
                        }
                        else
                            _recoveryState.BackupLocation = _backupLocation;
                    }

                    await _manifestProvider.AddSavedScanAsync(_recoveryState.ScanDescription, _backupLocation);

                    // The description loaded from `scanRoot` replaces the shared one, so
                    // `ScanTypes` is set again from the value captured on step entry.
                    var newScanDescription = await _manifestProvider.LoadScanDescriptionAsync(scanRoot);
                    _recoveryState.ScanDescription = newScanDescription;

                    _recoveryState.ScanDescription.ScanTypes = _selectedScanType;
                }
                else
                {
                    // The fetch has ended on every failure path, so CancelBackupTask must not wait
                    // for it.
                    _filesDLFromBackupCount = CancellationCode;
                    try
                    {
                        // Called with its default, so any failed fetch also deletes partial data
                        // and sends the shell back to its first tab.
                        await CancelBackupTask();
                    }
                    catch (Exception ex)
                    {
                        _logger.ErrorException("An error occured in CancelBAckupTask function", ex);
                    }
                }
            }

            return !backupFailed;
        }

        /// <summary>
        /// Subscribes to the device manager's cancel-download event for the lifetime of this
        /// instance and registers the two messenger handlers that feed `_passcode` and the
        /// new-drive retry.
        /// </summary>
        public Step4ViewModel(ILogger logger, ILicensing licensing, RecoveryStateViewModel recoveryState, IAppleDeviceManager appleDeviceManager,
            ILicenseInfoViewModel licenseInfoViewModel, IDialogService dialogService, IMixPanelAnalyticsApi mixPanelAnalyticsApi,
            IUsbDeviceDetector usbDeviceDetector, IManifestProvider manifestProvider,
            ISoftwareSettings<EnigmaRecoverySettings> enigmaRecoverySoftwareSettings)
            : base(logger)
        {
            _licensing = licensing;

            _recoveryState = recoveryState;
            _appleDeviceManager = appleDeviceManager;

            _licenseInfoViewModel = licenseInfoViewModel;
            _dialogService = dialogService;

            _manifestProvider = manifestProvider;

            _usbDeviceDetector = usbDeviceDetector;

            _enigmaRecoverySoftwareSettings = enigmaRecoverySoftwareSettings;

            _mixPanelAnalyticsApi = mixPanelAnalyticsApi;

            StepEnumName = StepNamesEnum.VerifyingBackupStepName;
            IsStepVisible = true;
            _appleDeviceManager.CancelDownloadBackup += CancelDownloadBackup;
            MessengerInstance.Register<DecryptBackupMessage>(this, m =>
            {
                _passcode = m.Password;
            });

            MessengerInstance.Register<NewDriveLocationForScanChangedMessage>(this, m =>
            {
                try
                {
                    // trigger a new scan
                    _triggerNewScanDueToSpaceIssue = true; 
                    // Choosing the system drive clears the custom drive and returns without
                    // changing HasUserCustomDriveForScanSession. For example, "C:\" is compared
                    // with the root of the system folder path.
                    if (m.DriveInfo != null)
                    {
                        if (Path.GetPathRoot(Environment.GetFolderPath(Environment.SpecialFolder.System)) == m.DriveInfo.Name)
                        {
                            // reset drive info to default
                            _enigmaRecoverySoftwareSettings.Settings.UserCustomDriveForScanSession = null;
                            _enigmaRecoverySoftwareSettings.Save();
                            return;
                        }

                        // Any other drive, such as "D:\", is stored with the message's
                        // default-for-session flag and saved.
                        _enigmaRecoverySoftwareSettings.Settings.HasUserCustomDriveForScanSession = m.IsDefaultDriveForSession;
                        _enigmaRecoverySoftwareSettings.Settings.UserCustomDriveForScanSession = m.DriveInfo.Name;
                        _enigmaRecoverySoftwareSettings.Save();
                    }

                }
                catch (Exception ex)
                {
                    _logger.ErrorException(ex.Message, ex);
                }
            });
        }

        /// <summary>
        /// Resets all per-run state and flags so that each entry starts a new backup with Next
        /// disabled and going back allowed.
        /// </summary>
        public override void OnStepEntered(object state)
        {
            base.OnStepEntered(state);

            IsBusy = false;
            StepEnumName = StepNamesEnum.VerifyingBackupStepName;
            IsStepCompleted = true;
            EnsurePreviousStepsAreCompleted();
            IsBackupEncrypted = false;
            IsDecrypting = false;
            IsHavingSyncedMediaToBackup = false;
            IsDeviceBackupCompleted = false;

            _isIncremental = false;
            _incrementalBackupFolder = null;
            _backupLocation = null;

            ScanProgressPercentage = 0;
            CanGoToPreviousStep = true;

            _shellViewModel = ServiceLocator.Current.GetInstance<ShellViewModel>();

            // The wrapped handler is kept in a field so that `OnStepExited` can unsubscribe the
            // same delegate instance.
            _onDeviceDisconnectedHandler = EventHandlerHelper.SafeEventHandler<UsbDevicePluggedInOutEventArgs>(OnDeviceDisconnected);
            _usbDeviceDetector.UsbDevicePluggedOut += _onDeviceDisconnectedHandler;

            // The scan types are captured here because the description is replaced after a
            // successful fetch.
            _selectedScanType = _recoveryState.ScanDescription.ScanTypes;
        }

        /// <summary>
        /// Undoes the unplug subscription made on entry and the progress subscriptions made by
        /// `DoFetchBackup`.
        /// </summary>
        public override void OnStepExited()
        {
            _usbDeviceDetector.UsbDevicePluggedOut -= _onDeviceDisconnectedHandler;

            _appleDeviceManager.DecryptDeviceProcessProgressUpdated -= DecryptDeviceProcessProgressUpdated;
            _appleDeviceManager.DownloadBackupProcessProgressUpdated -= DownloadProgressUpdated;
            _appleDeviceManager.DownloadSyncedPicturesProgressUpdated -= DownloadSyncedMediaUpdated;
        }

        /// <summary>
        /// Ensure to cancel the backup process
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">The event arg</param>
        private async void OnDeviceDisconnected(object sender, UsbDevicePluggedInOutEventArgs e)
        {
            if (_recoveryState?.Device == null)
            {
                return;
            }

            if (e.Device == null)
            {
                return;
            }

            // Only unplugging the device being backed up cancels, with the UDID compared
            // case-insensitively, and only while the backup runs: CancelBackupTask waits for a
            // running fetch to confirm, as the shell's unplug handler cancels a busy step only.
            if (IsBusy && e.Device.DeviceUniqueIdentifier.Equals(_recoveryState.Device.DeviceUniqueIdentifier, StringComparison.InvariantCultureIgnoreCase))
            {
                try
                {
                    await CancelBackupTask();
                }
                catch (Exception ex)
                {
                    _logger.ErrorException("An error occured in CancelBackupTask function", ex);
                }
            }
        }

        /// <summary>
        /// Cancels without navigating to the first tab. Cleanup and the wait for the fetch to end
        /// still happen.
        /// </summary>
        public override async Task OnStepCancelTask()
        {
            await CancelBackupTask(false);
        }

        /// <summary>
        /// Raised by the device manager. It stores the file count the manager reports and then
        /// cancels only the download source, which `DoFetchBackup` treats as a finished download.
        /// </summary>
        private void CancelDownloadBackup(object sender, CancelDownloadBackupEventArgs e)
        {
            _filesDLFromBackupCount = e.FilesDLFromBackupCount;
            _downloadBackupCancellationTokenSource?.Cancel();
        }

        /// <summary>
        /// Requests cancellation, waits for the running fetch to mark itself ended, and deletes
        /// this attempt's partial data. It sets the shell's cancelling flag while it works and
        /// clears it before the optional navigation to the first tab.
        /// </summary>
        private async Task CancelBackupTask(bool gotoFirstScreen = true)
        {
            _shellViewModel.IsScanCancelling = true;
            _triggerNewScanDueToSpaceIssue = false;

            // The source is cancelled only if it has not been cancelled yet, so repeated calls do
            // not cancel it twice.
            if (_cancelBackupCancellationTokenSource != null && !_cancelBackupCancellationTokenSource.IsCancellationRequested)
            {
                _cancelBackupCancellationTokenSource?.Cancel();
            }

            // Polls every 2000 ms with no timeout. It relies on the fetch's failure paths writing
            // `CancellationCode`; until then, no folder is deleted.
            while (_filesDLFromBackupCount != CancellationCode)
            {
                await Task.Delay(2000);
            }

            // With incremental backups on, only the new timestamped increment is deleted, so the
            // base device backup survives. With them off, the whole download folder is removed.
            // Delete errors are ignored in both cases.
            if (_enigmaRecoverySoftwareSettings.Settings.IsIncrementalBackupActivated)
            {
                if (_isIncremental && _incrementalBackupFolder != null && Directory.Exists(_incrementalBackupFolder))
                {
                    await Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            FolderUtils.RecursiveDelete(new DirectoryInfo(_incrementalBackupFolder));
                        }
                        catch (Exception)
                        {
                        }
                    });
                }
            }
            else
            {
                if (_backupLocation != null)
                {
                    await Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            FolderUtils.RecursiveDelete(_backupLocation);
                        }
                        catch (Exception)
                        {
                        }
                    });
                }
            }

            _shellViewModel.IsScanCancelling = false;

            if (gotoFirstScreen)
            {
                _shellViewModel.GoToFirstTab();
            }
        }
       
        private void DecryptDeviceProcessProgressUpdated(object sender,
            DecryptDeviceProcessProgressUpdatedEventArgs decryptProgressUpdatedEventArgs)
        {
            // The progress value is truncated to an int, so 42.9 is shown as 42.
            ScanProgressPercentage = (int) decryptProgressUpdatedEventArgs.Progress;
        }

        private void DownloadProgressUpdated(object sender,
            DownloadDeviceBackupProgressUpdatedEventArgs progressUpdatedEventArgs)
        {
            ScanProgressPercentage = (int) progressUpdatedEventArgs.Progress;
        }

        private void DownloadSyncedMediaUpdated(object sender,
            DownloadSyncedMediaProgressUpdatedEventArgs progressUpdatedEventArgs)
        {
            // An Init event means synced media is starting. It shows the synced-media state and
            // restarts the bar at 0; later events only update the percentage.
            if (progressUpdatedEventArgs.Init)
            {
                IsHavingSyncedMediaToBackup = true;
                ScanProgressPercentage = 0;
            }
            else
            {
                ScanProgressPercentage = (int) progressUpdatedEventArgs.Progress;
            }
        }

        /// <summary>
        /// "RecoverFromIosStep3", used by the trust-certificate path, is the matching name of the
        /// previous step.
        /// </summary>
        public override string StepName => @"RecoverFromIosStep4";

        public override int Order => 4;
    }
}
