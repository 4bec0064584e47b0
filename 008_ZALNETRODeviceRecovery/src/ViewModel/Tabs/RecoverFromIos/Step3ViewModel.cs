/*
 * Lets the user pick which data types to recover from the connected iPhone. It also sets up the
 * shared scan description that the later scan uses. On load, the step creates a fresh
 * ScanDescription and reads whether the device's backups are encrypted and which iOS version it
 * runs. The iOS 12 and iOS 13 flags and a tooltip then enable version-dependent data types. A
 * DataSelectionTypeMessage reports whether anything is selected, and that gates NextStepCommand.
 * The command shows a flight-mode popup, fills in the scan description, publishes an analytics
 * event and moves the wizard forward.
 */
using CommonServiceLocator;
using ED.Shared.Messages;
using ZALNETRO.DeviceRecovery.Messages;
using ED.Shared.Utils;
using GalaSoft.MvvmLight.Command;
using System;
using ZALNETRO.AppleDevice.Device;
using ZALNETRO.Tracking;
using Ninject.Extensions.Logging;
using ZALNETRO.Enums;
using ZALNETRO.UIComponents.Extensions;
using System.Linq;
using System.Windows;
using ZALNETRO.DeviceRecovery.ViewModel.Popups;
using MvvmDialogs;
using System.Threading.Tasks;

namespace ZALNETRO.DeviceRecovery.ViewModel.Tabs.RecoverFromIos
{
    public class Step3ViewModel : StepWithCheckboxesViewModelBase
    {
        #region Fields
        private readonly RecoveryStateViewModel _recoveryStateViewModel;
        private readonly IAppleDeviceManager _appleDeviceManager;
        private readonly IDialogService _dialogService;
        private RelayCommand _nextStepCommand;
        private bool _isDataTypeSelectionCompleted;
        private bool _isBackupEncrypted;
        #endregion

        #region Properties

        public BackupSource BackupSource => BackupSource.FromDevice;
        /// <summary>
        /// The setter also re-evaluates NextStepCommand, so the Next button turns on or off as soon
        /// as the selection message updates this value.
        /// </summary>
        public bool IsDataTypeSelectionCompleted
        {
            get => _isDataTypeSelectionCompleted;
            set
            {
                Set(() => IsDataTypeSelectionCompleted, ref _isDataTypeSelectionCompleted, value);
                NextStepCommand.RaiseCanExecuteChanged();
            }
        }

        private string _phoneName;
        public string PhoneName
        {
            get => _phoneName;
            set => Set(() => PhoneName, ref _phoneName, value);
        }

        /// <summary>
        /// Gets or sets the scanDescription backup encryption
        /// </summary>
        public bool IsBackupEncrypted
        {
            get => _isBackupEncrypted;
            set => Set(() => IsBackupEncrypted, ref _isBackupEncrypted, value);
        }

        private bool _selectedBackupIosVersionEqualOrGreaterThan12;
        /// <summary>
        /// Gets or sets the PWD & SMS data type enable/disable flag
        /// </summary>
        public bool SelectedBackupIosVersionEqualOrGreaterThan12
        {
            get => _selectedBackupIosVersionEqualOrGreaterThan12;
            set => Set(() => SelectedBackupIosVersionEqualOrGreaterThan12, ref _selectedBackupIosVersionEqualOrGreaterThan12, value);
        }

        private bool _selectedBackupIosVersionEqualOrGreaterThan13;
        /// <summary>
        /// Gets or sets the RestrictionCode data type enable/disable flag
        /// </summary>
        public bool SelectedBackupIosVersionEqualOrGreaterThan13
        {
            get => _selectedBackupIosVersionEqualOrGreaterThan13;
            set => Set(() => SelectedBackupIosVersionEqualOrGreaterThan13, ref _selectedBackupIosVersionEqualOrGreaterThan13, value);
        }

        private string _restrictionCodeDataTypeTooltip;
        /// <summary>
        /// Gets or sets the RestrictionCodeDataTypeTooltip
        /// it depends on iOS backup version
        /// </summary>
        public string RestrictionCodeDataTypeTooltip
        {
            get => _restrictionCodeDataTypeTooltip;
            set => Set(() => RestrictionCodeDataTypeTooltip, ref _restrictionCodeDataTypeTooltip, value);
        }

        /// <summary>
        /// Enabled only while some data type is selected. The flight-mode popup is awaited first,
        /// so the scan description is filled only after the user dismisses it. Whatever the popup
        /// returns, the step always goes forward.
        /// </summary>
        public override RelayCommand NextStepCommand => _nextStepCommand ?? (_nextStepCommand = new RelayCommand(async () =>
        {
            var popup = new TurnOnFlightModePopupViewModel(_logger);
            await _dialogService.ShowDialogAsync(this, popup);

            // Set scan type
            _recoveryStateViewModel.ScanDescription.ScanTypes = GetScanType();
            _recoveryStateViewModel.ScanDescription.DeviceType = DeviceType.Iphone;
            _recoveryStateViewModel.ScanDescription.BackupSource = BackupSource.FromDevice;

            await MixPanelAnalyticsApi.PublishGUIControlEvent(ApplicationNames.IosRecovery, "Recover from device", "Start scan", GetActionNameForStartScanAction());
            ParentTab.StepForward();
        }, () => IsDataTypeSelectionCompleted));

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="Step3ViewModel" /> class.
        /// </summary>
        public Step3ViewModel(ILogger logger, IMixPanelAnalyticsApi mixPanelAnalyticsApi, RecoveryStateViewModel recoveryStateViewModel,
            IDialogService dialogService, IAppleDeviceManager appleDeviceManager)
            : base(logger, mixPanelAnalyticsApi)
        {
            StepEnumName = StepNamesEnum.Step2iOS;
            IsStepVisible = true;
            _recoveryStateViewModel = recoveryStateViewModel;
            _dialogService = dialogService;
            _appleDeviceManager = appleDeviceManager;

            // Registered once in the constructor, so every selection change reported by the
            // checkbox view reaches this step while the instance lives.
            MessengerInstance.Register<DataSelectionTypeMessage>(this, m =>
            {
                IsDataTypeSelectionCompleted = m.IsAnythingSelected;
            });
        }

        protected override async Task ExecuteOnLoad()
        {
            // Read through a null-conditional, so a missing device leaves PhoneName null instead
            // of throwing.
            PhoneName = _recoveryStateViewModel.Device?.Name;
            // Replaces the shared scan description on every load. Values from an earlier pass are
            // dropped, and NextStepCommand later writes into this new instance.
            _recoveryStateViewModel.ScanDescription = new RecoveryLib.Data.ScanDescription();

            if (_recoveryStateViewModel?.Device != null)
            {
                try
                {
                    // Encryption is recorded both on the bound property and in the scan
                    // description. If the query throws, both keep their previous values: the
                    // property's old value, and false on the new description.
                    var isEncrypted = await _appleDeviceManager.QueryIphoneBackupEncryptedAsync(_recoveryStateViewModel.Device.DeviceUniqueIdentifier);
                    IsBackupEncrypted = isEncrypted;
                    _recoveryStateViewModel.ScanDescription.IsEncrypted = IsBackupEncrypted;
                }
                catch
                {

                }

                try
                {
                    // An empty or unparsable version ends the load early. DeviceOsVersion, both
                    // iOS flags and the tooltip then keep their earlier values.
                    var version = await _appleDeviceManager.GetOSDeviceVersion(_recoveryStateViewModel?.Device.DeviceUniqueIdentifier);
                    if (string.IsNullOrEmpty(version))
                    {
                        return;
                    }

                    System.Version osVersion;
                    if (!System.Version.TryParse(version, out osVersion))
                    {
                        return;
                    }
                    _recoveryStateViewModel.ScanDescription.DeviceOsVersion = version;
                    // Only the major number counts. For example, "12.4.1" gives Major 12, so the
                    // iOS 12 flag is true and the iOS 13 flag is false, while "13.0" sets both.
                    SelectedBackupIosVersionEqualOrGreaterThan12 = osVersion.Major >= 12;
                    SelectedBackupIosVersionEqualOrGreaterThan13 = osVersion.Major >= 13;
                    // The localized text carries the literal two-character sequences \r\n, and
                    // these are replaced with real line breaks for display.
                    RestrictionCodeDataTypeTooltip = GetLocalizedString("RestrictionCodeDataTypeTooltip")?.Replace("\\r\\n", Environment.NewLine);
                }
                catch
                {

                }
            }
        }

        public override void OnStepEntered(object state)
        {
            IsStepCompleted = true;
            // Clears the selection state on every entry. Next stays disabled until a new
            // DataSelectionTypeMessage reports that something is selected.
            IsDataTypeSelectionCompleted = false;
            EnsurePreviousStepsAreCompleted();
            ResetSelection();
        }

        public override string StepName => "RecoverFromIosStep3";
        public override int Order => 3;
    }
}
