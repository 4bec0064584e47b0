/*
 * Holds the wizard on the scan-results step until a scan finishes with data, then lets the user go
 * forward. The step starts a scan when entered without a state object, hides the back button, and
 * does not allow going back. A ScanCompletedMessage enables the Next command only when the scan is
 * complete and found data. A RecalculateItemsCountMessage tracks whether any result item is
 * selected. On a trial license, going forward first requires the activation dialog to return true.
 */
using CommonServiceLocator;
using ED.Shared.Messages;
using ZALNETRO.DeviceRecovery.Messages;
using ED.Shared.Utils;
using GalaSoft.MvvmLight.Command;
using ZALNETRO.DeviceRecovery.ViewModel.Popups;
using ZALNETRO.Infrastructure.Data;
using ZALNETRO.MVVM.ViewModel;
using ZALNETRO.UIComponents.Extensions;
using MvvmDialogs;
using Ninject.Extensions.Logging;
using System.Windows;

namespace ZALNETRO.DeviceRecovery.ViewModel.Tabs.RecoverFromIos
{
    public class Step5ViewModel : TabStepViewModelBase
    {
        private bool _isScanCompleted;

        private RelayCommand _nextStepCommand;
        private readonly ILicenseInfoViewModel _licenseViewModel;
        private readonly IDialogService _dialogService;
        private bool _hasCheckedItemsForExportFct;

        /// <summary>
        /// True only when the parent tab's Tag converts to exactly "CaseIncrementalBackup". A null
        /// Tag gives false without calling ToString.
        /// </summary>
        public bool IsIncrementalBackupCase => ParentTab.Tag != null && ParentTab.Tag.ToString() == "CaseIncrementalBackup";

        public Step5ViewModel(ILogger logger, ILicenseInfoViewModel licenseViewModel, IDialogService dialogService)
            : base(logger)
        {
            _licenseViewModel = licenseViewModel;
            _dialogService = dialogService;
            CanGoToPreviousStep = false;
            StepEnumName = StepNamesEnum.RecoveryStep;
            IsStepVisible = true;

            MessengerInstance.Register<ScanCompletedMessage>(this, m =>
            {
                // A scan that finishes with no data leaves Next disabled, the same as an
                // unfinished scan.
                IsScanCompleted = m.IsScanCompleted && m.HasData;
                NextStepCommand.RaiseCanExecuteChanged();
            });

            MessengerInstance.Register<RecalculateItemsCountMessage>(this, m =>
            {
                var shellViewModel = ServiceLocator.Current.GetInstance<ShellViewModel>();
                // Reads the selected-item count from the shell's shared scan results each time the
                // count is recalculated.
                HasCheckedItemsForExportFct = shellViewModel.ScanResults.SelectedItemsCountInt > 0;
            });
        }

        public bool HasCheckedItemsForExportFct
        {
            get => _hasCheckedItemsForExportFct;
            set
            {
                Set(() => HasCheckedItemsForExportFct, ref _hasCheckedItemsForExportFct, value);

                // The command refresh is run on the application dispatcher, and any exception from
                // it is discarded.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    try
                    {
                        NextStepCommand.RaiseCanExecuteChanged();
                    }
                    catch
                    {

                    }
                });
            }
        }

        public bool IsScanCompleted
        {
            get => _isScanCompleted;
            set
            {
                Set(() => IsScanCompleted, ref _isScanCompleted, value);
                NextStepCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Enabled only while IsScanCompleted is true. The selected-items flag is not part of this
        /// check.
        /// </summary>
        public override RelayCommand NextStepCommand => _nextStepCommand ?? (_nextStepCommand = new RelayCommand(async () =>
        {
            // A trial requires activation first. The wizard advances only if
            // the dialog returns true; cancelling leaves the step in place.
            if (_licenseViewModel.Mode == LicenseMode.Trial)
            {
                var currentViewModel = ServiceLocator.Current.GetInstance<ShellViewModel>();
                var popup = new ActivationPopupViewModel(_logger, _licenseViewModel);
                var result = await _dialogService.ShowDialogAsync(currentViewModel, popup);
                if (result == true)
                {
                    ParentTab.StepForward();
                }

                return;
            }

            ParentTab.StepForward();
        }, () => IsScanCompleted));

        public override void OnStepEntered(object state)
        {
            IsStepCompleted = true;
            EnsurePreviousStepsAreCompleted();
            // Hides the back button, which matches CanGoToPreviousStep being false in the
            // constructor.
            MessengerInstance.Send(new ShowHideElementMessage(ShowHideElementMessage.ElementType.BackButton, false));

            // When in incremental case we don't re-scan after conversion
            if (state == null)
            {
                // A null state triggers a new scan. A non-null state skips the scan, so results
                // from before are kept.
                MessengerInstance.Send(new StartScanMessage(true, true));
            }
        }

        public override void OnStepExited()
        {
        }

        public override string StepName => "RecoverFromIosStep5";
        public override int Order => 5;
    }
}
