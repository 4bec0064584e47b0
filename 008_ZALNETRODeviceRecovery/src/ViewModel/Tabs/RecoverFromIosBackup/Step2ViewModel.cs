/*
 * Handles the step where the user picks data types for a chosen iTunes backup and starts its scan.
 * OnStepEntered receives the backup as a BackupViewModel, checks whether it is encrypted and reads
 * its iOS version. Later, InitiateScanProcess copies that backup's ScanDescription into a fresh
 * description stored on the shared RecoveryStateViewModel. Next is enabled once a
 * DataSelectionTypeMessage reports a selection. It builds the scan description, then either steps
 * forward for encrypted backups or runs the license and device-registration checks before jumping
 * to the step named "RecoverFromIosStep4".
 */
using System;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Ninject.Extensions.Logging;
using ED.Shared.Messages;
using ZALNETRO.DeviceRecovery.Messages;
using ZALNETRO.DeviceRecovery.ViewModel.Popups;

using ED.Shared.Utils;
using ZALNETRO.UIComponents;
using ZALNETRO.UIComponents.Extensions;
using ZALNETRO.AppleDevice.Device;
using ZALNETRO.Enums;
using ZALNETRO.RecoveryLib;
using ZALNETRO.RecoveryLib.Data;
using ZALNETRO.RecoveryLib.EventArgs;
using ZALNETRO.Apple.Common.Exceptions;
using System.Threading.Tasks;
using ZALNETRO.Utils;
using System.IO;
using ZALNETRO.Tracking;
using MvvmDialogs;
using ZALNETRO.MVVM.Messages;
using ZALNETRO.MVVM.ViewModel;
using Ninject;

namespace ZALNETRO.DeviceRecovery.ViewModel.Tabs.RecoverFromIosBackup
{
    public class Step2ViewModel : StepWithCheckboxesViewModelBase
    {

        private RelayCommand _navigateBack;
        private string _selectedBackupName;
        private bool _selectedBackupIosVersionEqualOrGreaterThan12;
        private bool _selectedBackupIosVersionEqualOrGreaterThan13;
        private bool _isEncrypted;
        private string _restrictionCodeDataTypeTooltip;
        /// <summary>
        /// Shared recovery state. It receives the scan description and backup folder built in
        /// InitiateScanProcess and supplies the DeviceId that is checked against licensing.
        /// </summary>
        private readonly RecoveryStateViewModel _recoveryStateViewModel;
        private readonly IAppleDeviceManager _appledeviceManager;
        private readonly IManifestProvider _manifestProvider;
        private readonly IDialogService _dialogService;
        private readonly ZALNETRO.DeviceLicenseManagement.ILicensing _licensing;

        // This view model is using both to verify if the user has or not the proper license when he's doing activation
        // to a specific device
        private readonly ZALNETRO.MVVM.ViewModel.ILicenseInfoViewModel _licenseInfoViewModel;

        /// <summary>
        /// Set from the navigation state in OnStepEntered and read by InitiateScanProcess, which
        /// uses its ScanDescription directly. Next therefore expects the step to have been entered
        /// with a BackupViewModel.
        /// </summary>
        private BackupViewModel _backup;
        private DateTime _timeStarted;
        private RelayCommand _nextStepCommand;
        private bool _isDataTypeSelectionCompleted;

        public Step2ViewModel(ILogger logger,
            RecoveryStateViewModel recoveryStateViewModel,
            IAppleDeviceManager appledeviceManager,
            IManifestProvider manifestProvider,
            IDialogService dialogService,
            IMixPanelAnalyticsApi mixPanelAnalyticsApi,
            ZALNETRO.DeviceLicenseManagement.ILicensing licensing,
            ZALNETRO.MVVM.ViewModel.ILicenseInfoViewModel licenseInfoViewModel)
            : base(logger, mixPanelAnalyticsApi)
        {
            _recoveryStateViewModel = recoveryStateViewModel;
            _appledeviceManager = appledeviceManager;
            _manifestProvider = manifestProvider;
            _dialogService = dialogService;
            _licensing = licensing;
            _licenseInfoViewModel = licenseInfoViewModel;
            StepEnumName = StepNamesEnum.RecoverFromIosStep4;
            IsStepVisible = true;

            MessengerInstance.Register<DataSelectionTypeMessage>(this, m =>
            {
                // Next is enabled only while the latest selection message reports something
                // selected; OnStepEntered resets this flag to false on every entry.
                IsDataTypeSelectionCompleted = m.IsAnythingSelected;
            });

        }

        public override string StepName { get { return "RecoverFromIosBackupStep2"; } }

        public override int Order { get { return 2; } }

        public BackupSource BackupSource { get { return BackupSource.FromApp; } }
        
        public string SelectedBackupName
        {
            get { return _selectedBackupName; }
            set
            {
                Set(() => SelectedBackupName, ref _selectedBackupName, value);
            }
        }
        
        public bool SelectedBackupIosVersionEqualOrGreaterThan12
        {
            get { return _selectedBackupIosVersionEqualOrGreaterThan12; }
            set
            {
                Set(() => SelectedBackupIosVersionEqualOrGreaterThan12, ref _selectedBackupIosVersionEqualOrGreaterThan12, value);
            }
        }

        public bool SelectedBackupIosVersionEqualOrGreaterThan13
        {
            get { return _selectedBackupIosVersionEqualOrGreaterThan13; }
            set
            {
                Set(() => SelectedBackupIosVersionEqualOrGreaterThan13, ref _selectedBackupIosVersionEqualOrGreaterThan13, value);
            }
        }
        
        public bool IsBackupEncrypted
        {
            get { return _isEncrypted; }
            set
            {
                Set(() => IsBackupEncrypted, ref _isEncrypted, value);
            }
        }


        public string RestrictionCodeDataTypeTooltip
        {
            get { return _restrictionCodeDataTypeTooltip; }
            set
            {
                Set(() => RestrictionCodeDataTypeTooltip, ref _restrictionCodeDataTypeTooltip, value);
            }
        }

        public bool IsDataTypeSelectionCompleted
        {
            get { return _isDataTypeSelectionCompleted; }
            set
            {
                Set(() => IsDataTypeSelectionCompleted, ref _isDataTypeSelectionCompleted, value);
                // Raising CanExecuteChanged makes the Next button re-query its can-execute rule,
                // which reads only this flag.
                NextStepCommand.RaiseCanExecuteChanged();
            }
        }
        
        public override RelayCommand NextStepCommand
        {
            get { return _nextStepCommand ?? (_nextStepCommand = new RelayCommand(async () =>
            {

                // The scan description is built and stored on the shared state first, so both
                // branches below see the new ScanDescription, including the DeviceId used for
                // licensing.
                await InitiateScanProcess();

                // Encrypted backups step forward right away and skip both the analytics event and
                // the license checks. Unencrypted backups instead jump by name to the target step
                // below.
                if(IsBackupEncrypted == true)
                {
                    ParentTab.StepForward();
                }
                else
                {
                    try
                    {
                        await MixPanelAnalyticsApi.PublishGUIControlEvent(((App)System.Windows.Application.Current).DeviceType.GetAppName(), "Recover from iTunes backup",
                            "Start scan", GetActionNameForStartScanAction());

                        // Trial users skip device registration and go straight to the target step.
                        // Every other mode needs the backup's device to be registered already or
                        // to take a free slot.
                        if (_licenseInfoViewModel.Mode != ZALNETRO.Infrastructure.Data.LicenseMode.Trial)
                        {
                            ShellViewModel ownerViewModel = CommonServiceLocator.ServiceLocator.Current.GetInstance<ShellViewModel>();
                            // Without a device id the command stops here and the user stays on
                            // this step; the finally block still clears IsBusy.
                            if (string.IsNullOrEmpty(_recoveryStateViewModel?.ScanDescription?.DeviceId))
                            {
                                return;
                            }
                            // The raw device id is passed through EncryptedDeviceUserId.Generate.
                            // That result is what the licensing service is asked about and what
                            // gets registered.
                            string hashedUserId = EncryptedDeviceUserId.Generate(_recoveryStateViewModel.ScanDescription.DeviceId);

                            // User has normal license and has to register his device
                            if ((await _licensing.IsDeviceRegisteredAsync(hashedUserId)) == false)
                            {
                                // The slot count is nullable. A null result makes the > 0 test
                                // below false, so it takes the no-free-slot branch just as 0 does.
                                int? availableSpots = await _licensing.GetSlotAvailableNumberAsync();

                                // Here the user has available spots
                                if(availableSpots > 0)
                                {
                                    // Only Single, Professional and Multi modes get a message; for
                                    // any other mode msgText stays null and NewDeviceInfo is set
                                    // to null.
                                    string msgText = null;
                                    if (_licenseInfoViewModel.Mode == ZALNETRO.Infrastructure.Data.LicenseMode.Single)
                                    {
                                        msgText = GetLocalizedString("NewDevicePromptPopupMainMessageForSingleLicense");
                                    }

                                    if (_licenseInfoViewModel.Mode == ZALNETRO.Infrastructure.Data.LicenseMode.Professional ||
                                        _licenseInfoViewModel.Mode == ZALNETRO.Infrastructure.Data.LicenseMode.Multi)
                                    {
                                        int licenseMode = (int)_licenseInfoViewModel.Mode; // Get the license type 3, 5, 10
                                        // The localized template receives the mode, its numeric
                                        // value and the free slot count as arguments {0}, {1} and
                                        // {2}.
                                        msgText = String.Format(GetLocalizedString("NewDevicePromptPopupMainMessageForMultiProLicense"), _licenseInfoViewModel.Mode, licenseMode, availableSpots);
                                    }

                                    NewDevicePromptPopupViewModel popupViewModel = new NewDevicePromptPopupViewModel(_logger)
                                    {
                                        NewDeviceInfo = msgText
                                    };

                                    // Only an explicit confirmation registers the device. A
                                    // refusal, a closed dialog or a failed registration returns
                                    // and leaves the user here. After a successful registration
                                    // the displayed slot count is refreshed from the licensing
                                    // service.
                                    bool? popupAnswer = await _dialogService.ShowDialogAsync(ownerViewModel, popupViewModel);
                                    if (popupAnswer.HasValue && popupAnswer.Value)
                                    {
                                        bool registrationResult = await _licensing.RegisterDeviceAsync(hashedUserId);
                                        if (registrationResult == false)
                                        {
                                            return;
                                        }
                                        _licenseInfoViewModel.AvailableSlots = await _licensing.GetSlotAvailableNumberAsync();
                                    }
                                    else
                                    {
                                        return;
                                    }
                                }
                                else
                                {
                                    // Here the user has not available slot spots
                                    if (_licenseInfoViewModel.Mode == ZALNETRO.Infrastructure.Data.LicenseMode.Multi)
                                    {
                                        // A Multi license with no free slot ends here without any
                                        // popup.
                                        return;
                                    }

                                    // Other modes without a free slot see the count-exceeded
                                    // popup. Confirming it opens the help popup, and either answer
                                    // ends the command without advancing.
                                    bool? popupAnswer = await _dialogService.ShowDialogAsync(ownerViewModel, new DeviceCountExceededPopupViewModel(_logger, _licenseInfoViewModel));
                                    if (popupAnswer.HasValue && popupAnswer.Value)
                                    {
                                        MessengerInstance.Send(new GlobalOpenPopupMessage(GlobalOpenPopupMessage.PopupType.HelpPopup));
                                    }
                                    return;
                                }
                            }

                        }
                        // Reached by Trial users and by devices that were already registered or
                        // have just been registered successfully.
                        ParentTab.GoToStepByName("RecoverFromIosStep4");
                        return;
                    }
                    catch (Exception ex)
                    {
                        // Any exception from analytics, licensing or the dialogs is logged and the
                        // user stays on this step. IsBusy is reset in finally on every path,
                        // including the early returns.
                        _logger.ErrorException(ex.Message, ex);
                    }
                    finally
                    {
                        IsBusy = false;
                    }
                }

            },
            () =>
            {
                return IsDataTypeSelectionCompleted;
            },
            keepTargetAlive: false));
            }
        }

        public override RelayCommand NavigateBackCommand
        {
            get 
            {
                return _navigateBack ?? (_navigateBack = new RelayCommand(() =>
                {
                    // Going back marks this step incomplete; OnStepEntered marks it completed
                    // again on the next entry.
                    IsStepCompleted = false;
                    ParentTab?.StepBack();
                }, keepTargetAlive: false));
            }
        }

        private async void OnMeasureScanPerformanceUpdated(object sender, MeasureScanPerformanceEventArgs e)
        {
            var scanSize = FormatUtils.FormatFileSize(_recoveryStateViewModel.ScanDescription.Size);
            await MixPanelAnalyticsApi.PublishScanPerformance("Backup",
                e.StartTime,
                e.StopTime,
                e.Duration,
                scanSize);
        }

        private async Task InitiateScanProcess()
        {
            // Each scan gets a new Guid and its own results folder. The folder's name is then
            // parsed back as the ScanId, and the Guid constructor throws if that name is not in
            // Guid format.
            Guid id = Guid.NewGuid();
            DirectoryInfo scanResultsFolder = FolderUtils.GetScanFolderForEnigmaRecovery(id);

            var scanDescription = new ScanDescription
            {
                ScanId = new Guid(scanResultsFolder.Name),
                DeviceName = _backup.ScanDescription.DeviceName,
                BackupLocation = _backup.ScanDescription.BackupLocation,
                BackupSource = _backup.ScanDescription.BackupSource,
                DeviceType = _backup.ScanDescription.DeviceType,
                Size = _backup.ScanDescription.Size,
                DeviceOs = _backup.ScanDescription.DeviceOs,
                DeviceModel = _backup.ScanDescription.DeviceModel,
                DeviceManufacturer = _backup.ScanDescription.DeviceManufacturer,
                DeviceImei = _backup.ScanDescription.DeviceImei,
                DeviceOsVersion = _backup.ScanDescription.DeviceOsVersion,
                SerialNumber = _backup.ScanDescription.SerialNumber,
                DeviceId = _backup.ScanDescription.DeviceId,
                BackupTime = _backup.ScanDescription.BackupTime,
                IsEncrypted = _backup.ScanDescription.IsEncrypted,
            };
            // A null or empty iTunes version is replaced with the fixed text "No info.plist file"
            // before it is reported to analytics and stored.
            scanDescription.ITunesVersion = string.IsNullOrEmpty(_backup.ScanDescription.ITunesVersion) ? "No info.plist file" : _backup.ScanDescription.ITunesVersion;

            // Creating the DirectoryInfo does not require the folder to exist, but a null
            // BackupLocation throws here.
            var backupLocation = new DirectoryInfo(scanDescription.BackupLocation);
            await MixPanelAnalyticsApi.PublishScanSelectedBackupInfoEvent(IsBackupEncrypted,
                scanDescription.DeviceManufacturer, scanDescription.DeviceModel,
                FormatUtils.FormatFileSize(scanDescription.Size),
                scanDescription.DeviceOsVersion, scanDescription.ITunesVersion);

            // The encryption flag detected in OnStepEntered overrides the value copied from the
            // backup's own description.
            scanDescription.IsEncrypted = IsBackupEncrypted;
            // ScanTypes comes from GetScanType and is assigned on the same object after it has
            // been stored on the shared state.
            _recoveryStateViewModel.ScanDescription = scanDescription;
            _recoveryStateViewModel.ScanDescription.ScanTypes = GetScanType();
            _recoveryStateViewModel.BackupLocation = backupLocation;
        }

        public override async void OnStepEntered(object state)
        {
            IsStepCompleted = true;
            CanGoToPreviousStep = true;
            // Next is disabled on every entry until a new DataSelectionTypeMessage reports a
            // selection.
            IsDataTypeSelectionCompleted = false;
            EnsurePreviousStepsAreCompleted();

            ResetSelection();

            base.OnStepEntered(state);

            // A null state leaves _backup null and the method ends below. A non-null state of
            // another type makes this cast throw InvalidCastException.
            _backup = (BackupViewModel)state;

            if (_backup == null)
            {
                return;
            }
            SelectedBackupName = _backup?.BackupName;
            try
            {
                // The encryption query runs against the backup folder. If it throws anything other
                // than NoDecryptionKeysException, the error is logged and IsBackupEncrypted keeps
                // its previous value.
                var backupDirectoryInfo = new DirectoryInfo(_backup.ScanDescription.BackupLocation);

                // let's check if the backup is encrypted
                bool isEncryptedResult = await _appledeviceManager.QueryIphoneBackupEncryptedAsync(backupDirectoryInfo);

                IsBackupEncrypted = isEncryptedResult;
            }
            catch (NoDecryptionKeysException)
            {
                // A backup with no decryption keys is treated as encrypted. Other exceptions
                // are logged below.
                IsBackupEncrypted = true;
            }
            catch (Exception ex)
            {
                _logger.ErrorException(ex.Message, ex);
            }

            if (_backup?.ScanDescription.DeviceOsVersion == null)
            {
                return;
            }

            // Version.TryParse needs at least a major and a minor part. A bare "12", like a null
            // version, therefore leaves the version flags and the tooltip unchanged.
            Version backupVersion;
            if (!Version.TryParse(_backup?.ScanDescription.DeviceOsVersion, out backupVersion))
            {
                return;
            }

            // Only the major number counts: "12.5.1" sets the 12 flag and clears the 13 flag,
            // while "13.0" sets both.
            SelectedBackupIosVersionEqualOrGreaterThan12 = backupVersion.Major >= 12;
            SelectedBackupIosVersionEqualOrGreaterThan13 = backupVersion.Major >= 13;
            // Any literal "\r\n" sequences in the localized text are turned into real
            // Environment.NewLine line breaks.
            RestrictionCodeDataTypeTooltip = this.GetLocalizedString("RestrictionCodeDataTypeTooltip")?.Replace("\\r\\n", Environment.NewLine);

        }
    }
}
