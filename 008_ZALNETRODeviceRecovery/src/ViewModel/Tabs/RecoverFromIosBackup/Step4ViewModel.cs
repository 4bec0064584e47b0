/*
 * Handles the scanning stage of recovering from an iOS backup. Entering the step hides a hyperlink
 * button and, for a null or BackupViewModel state, broadcasts StartScanMessage. Messages then
 * update its flags: scan completion enables NextStepCommand, cancellation stops unfinished
 * scanning, and selection changes refresh HasCheckedItemsForExportFct. Next shows the activation
 * popup for Trial or mode -1 before stepping forward.
 */
using System;
using System.Windows;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using ZALNETRO.DeviceRecovery.Messages;
using ZALNETRO.DeviceRecovery.ViewModel.Popups;
using ZALNETRO.MVVM.ViewModel;
using ZALNETRO.RecoveryLib.Data;
using ZALNETRO.UIComponents.Extensions;
using MvvmDialogs;
using Ninject;
using Ninject.Extensions.Logging;
using ED.Shared.Messages;
using ED.Shared.Utils;
using ZALNETRO.Infrastructure.Data;

namespace ZALNETRO.DeviceRecovery.ViewModel.Tabs.RecoverFromIosBackup
{
    public class Step4ViewModel : TabStepViewModelBase
    {
        private bool _isScanCompleted;
        private RelayCommand _nextStepCommand;
        private readonly ILicenseInfoViewModel _licenseViewModel;
        private readonly IDialogService _dialogService;
        /// <summary>
        /// True when the shell's scan results report at least one selected item, as recalculated on
        /// each RecalculateItemsCountMessage.
        /// </summary>
        private bool _hasCheckedItemsForExportFct;

        #region Constructors

        public Step4ViewModel(ILogger logger, ILicenseInfoViewModel licenseViewModel, IDialogService dialogService)
            : base(logger)
        {
            _licenseViewModel = licenseViewModel;
            _dialogService = dialogService;
            CanGoToPreviousStep = false;
            StepEnumName = StepNamesEnum.RECOVERFROMIOSSTEP4;
            IsStepVisible = true;

            MessengerInstance.Register<ScanCompletedMessage>(this,
                m =>
                {
                    // A completed scan counts only if it found data. A finished scan with no data
                    // keeps Next disabled.
                    IsScanCompleted = m.IsScanCompleted && m.HasData;
                    NextStepCommand.RaiseCanExecuteChanged();
                });

            // Once the scan has completed, a cancel message changes nothing. Otherwise scanning on
            // the shell's results is cancelled, if those results exist.
            MessengerInstance.Register<CancelOperationMessage>(this, async x =>
            {
                if (IsScanCompleted)
                {
                    return;
                }

                var shellViewModel = ServiceLocator.Current.GetInstance<ShellViewModel>();
                if (shellViewModel.ScanResults != null)
                {
                    await shellViewModel.ScanResults.CancelScanning();
                }
            });

            MessengerInstance.Register<RecalculateItemsCountMessage>(this, m =>
            {
                var shellViewModel = ServiceLocator.Current.GetInstance<ShellViewModel>();
                // For example, a selected count of 0 gives false and a count of 3 gives true.
                HasCheckedItemsForExportFct = shellViewModel.ScanResults.SelectedItemsCountInt > 0;
            });
        }

        #endregion

        #region Properties
        public bool IsScanCompleted
        {
            get { return _isScanCompleted; }
            set
            {
                Set(() => IsScanCompleted, ref _isScanCompleted, value);
                NextStepCommand.RaiseCanExecuteChanged();
            }
        }

        public bool HasCheckedItemsForExportFct
        {
            get { return _hasCheckedItemsForExportFct; }
            set
            {
                Set(() => HasCheckedItemsForExportFct, ref _hasCheckedItemsForExportFct, value);
                // Invoke runs the refresh synchronously on the application dispatcher's thread,
                // and any exception it raises is swallowed.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    try
                    {
                        NextStepCommand.RaiseCanExecuteChanged();
                    }
                    catch
                    {
                        // Do nothing
                    }
                });
            }  
        }
        #endregion

        public override RelayCommand NextStepCommand
        {
            get
            {
                return _nextStepCommand ?? (_nextStepCommand = new RelayCommand(async () =>
                    {
                        // Check if its "Try Mode" and show "Activation Popup" popup.
                        if (_licenseViewModel.Mode == LicenseMode.Trial || (int)_licenseViewModel.Mode == -1)
                        {
                            var ownerViewModel = ServiceLocator.Current.GetInstance<ShellViewModel>();
                            var dialog = new ActivationPopupViewModel(_logger, _licenseViewModel);
                            bool? dialogResult = await _dialogService.ShowDialogAsync(ownerViewModel, dialog);

                            // Only an explicit true from the activation popup advances. False or a
                            // null result keeps the user on this step.
                            if (dialogResult != null && dialogResult.Value)
                            {
                                ParentTab.StepForward();
                            }
                        }
                        // If Pro Mode was already chosen then simply move to the next step
                        else
                        {
                            ParentTab.StepForward();
                        }
                    }, () => IsScanCompleted));
            }
        }

        public override void OnStepEntered(object state)
        {
            IsStepCompleted = true;
            EnsurePreviousStepsAreCompleted();

            // Hides the recovery hyperlink button before any scan starts.
            MessengerInstance.Send(new ShowHideElementMessage(ShowHideElementMessage.ElementType.RecoveryClickHyperLinkButton, false));

            // Only a null state or a BackupViewModel starts the scan.
            // Any other state starts nothing.
            if (state == null)
            {
                MessengerInstance.Send(new StartScanMessage(true));
            }
            else if (state != null && state is BackupViewModel)
            {
                MessengerInstance.Send(new StartScanMessage(true));
            }
        }

        /// <summary>
        /// Leaving the step sends nothing and keeps all flags as they are.
        /// </summary>
        public override void OnStepExited()
        {
            
        }

        #region Implementation of StepViewModel

        public override string StepName
        {
            get { return "RecoverFromIosStep4"; }
        }

        public override int Order
        {
            get { return 4; }
        }

        #endregion
    }
}
