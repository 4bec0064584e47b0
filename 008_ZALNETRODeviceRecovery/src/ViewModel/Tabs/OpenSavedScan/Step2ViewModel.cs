/*
 * Drives the second step of reopening a saved scan. Entering the step hides the toolbar and, when
 * it is handed a BackupViewModel, requests a scan through the messenger. Message handlers
 * registered in the constructor track whether the scan finished with data and whether any items
 * are checked. They also cancel a running scan through the shell's ScanResults. Next is enabled
 * only when both flags are true, and Trial or Failed licenses must pass an activation dialog
 * before the tab steps forward.
 */
using ED.Shared.Messages;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using ZALNETRO.DeviceRecovery.Messages;
using ZALNETRO.DeviceRecovery.ViewModel.Popups;
using ZALNETRO.UIComponents.Extensions;
using MvvmDialogs;
using Ninject.Extensions.Logging;
using System;
using System.Windows;

namespace ZALNETRO.DeviceRecovery.ViewModel.Tabs.OpenSavedScan
{
    public sealed class Step2ViewModel : TabStepViewModelBase
    {

        private bool _isScanCompleted;
        private bool _hasCheckedItemsForExportFct;
        private RelayCommand _nextStepCommand;
        private readonly ZALNETRO.MVVM.ViewModel.ILicenseInfoViewModel _licenseViewModel;
        private readonly MvvmDialogs.IDialogService _dialogService;

        public Step2ViewModel(ILogger logger, ZALNETRO.MVVM.ViewModel.ILicenseInfoViewModel licenseViewModel, IDialogService dialogService) : base(logger)
        {
            _licenseViewModel = licenseViewModel;
            _dialogService = dialogService;

            CanGoToPreviousStep = false;
            StepEnumName = ED.Shared.Utils.StepNamesEnum.OpenSavedScanStep2;
            IsStepVisible = true;

            MessengerInstance.Register<ScanCompletedMessage>(this, m =>
            {
                // A scan that completed without data counts as not completed, so Next stays
                // disabled; for example, completed true with HasData false gives false.
                IsScanCompleted = m.IsScanCompleted && m.HasData;
                NextStepCommand.RaiseCanExecuteChanged();
            });

            MessengerInstance.Register<CancelOperationMessage>(this, async x =>
            {
                // Once the scan has finished, cancel requests are ignored. Only a running scan is
                // cancelled, and only when the shell currently has a ScanResults object.
                if (IsScanCompleted)
                {
                    return;
                }

                ShellViewModel mainDataViewModel = CommonServiceLocator.ServiceLocator.Current.GetInstance<ShellViewModel>();
                if (mainDataViewModel.ScanResults != null)
                {
                    await mainDataViewModel.ScanResults.CancelScanning();
                }
            });

            MessengerInstance.Register<RecalculateItemsCountMessage>(this, m => 
            {
                ShellViewModel mainDataViewModel = CommonServiceLocator.ServiceLocator.Current.GetInstance<ShellViewModel>();
                // Recomputed from the shell's current selection count on every recalculation
                // message. A count of 0 disables Next even after a completed scan.
                HasCheckedItemsForExportFct = mainDataViewModel.ScanResults.SelectedItemsCountInt > 0;
            });
        }

        public override RelayCommand NextStepCommand
        {
            get
            {
                // The command is created once and cached. Its second delegate is the can-execute
                // rule, which is re-evaluated whenever either flag setter raises
                // CanExecuteChanged.
                return _nextStepCommand ?? (_nextStepCommand = new RelayCommand(async () =>
                {
                    // Trial and Failed licenses must confirm the activation popup. A false or null
                    // dialog result leaves the user on this step. Any other license mode advances
                    // directly.
                    if (_licenseViewModel.Mode == ZALNETRO.Infrastructure.Data.LicenseMode.Trial || _licenseViewModel.Mode == ZALNETRO.Infrastructure.Data.LicenseMode.Failed)
                    {
                        ShellViewModel ownerViewModel = CommonServiceLocator.ServiceLocator.Current.GetInstance<ShellViewModel>();
                        var activationPopup = new ActivationPopupViewModel(_logger, _licenseViewModel);
                        bool? activationPopupResult = await _dialogService.ShowDialogAsync(ownerViewModel, activationPopup);
                        if (activationPopupResult.HasValue && activationPopupResult.Value)
                        {
                            ParentTab.StepForward();
                        }
                    }
                    else
                    {
                        ParentTab.StepForward();
                    }

                }, () =>
                {
                    return IsScanCompleted && HasCheckedItemsForExportFct;
                }));
            }
        }


        public override void OnStepEntered(object state)
        {
            // The step marks itself completed as soon as it is entered, before the earlier steps
            // are checked and the toolbar is hidden.
            IsStepCompleted = true;
            EnsurePreviousStepsAreCompleted();
            MessengerInstance.Send(new ShowHideElementMessage(ShowHideElementMessage.ElementType.Toolbar, false));

            // Only a BackupViewModel state starts a scan. A null state or any other object leaves
            // the step without sending StartScanMessage.
            if (state != null && state is BackupViewModel)
            {
                MessengerInstance.Send(new StartScanMessage(true, true));
            }

        }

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
                // CanExecuteChanged is raised through the application dispatcher with Invoke, so
                // it runs on the UI thread even when the recalculation message is handled on
                // another thread. Any exception thrown there is caught and discarded.
                Application.Current.Dispatcher.Invoke(new Action(() => { try{NextStepCommand.RaiseCanExecuteChanged();}catch{} }));
            }
        }

        public override int Order
        {
            // The tab sorts its steps by ascending Order, so this value places the step after any
            // step with a lower Order.
            get { return 2; }
        }

        public override string StepName { get { return "OpenSavedScanStep2"; } }

    }
}
