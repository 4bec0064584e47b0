/*
 * Provides two popup steps for licence activation. ActivationPopupViewModel holds the code entry,
 * the validation flags and the activate command, and UpgradePopupViewModel reuses all of it,
 * differing only in its step name. Entering the step clears the code and both flags. Each change
 * to the code re-evaluates whether ActivateCommand may run. A successful activation broadcasts the
 * licence update, waits two seconds, sends a close message for the step popup and sets
 * DialogResult.
 */
using ZALNETRO.DeviceRecovery.Messages;
using ZALNETRO.DeviceRecovery.ViewModel.Tabs;
using GalaSoft.MvvmLight.CommandWpf;
using ZALNETRO.MVVM.Infrastructure;
using ZALNETRO.MVVM.Messages;
using ZALNETRO.MVVM.ViewModel;
using ZALNETRO.Utils;
using MvvmDialogs;
using Ninject.Extensions.Logging;
using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups
{
    /// <summary>
    /// Inherits all behaviour from ActivationPopupViewModel; its OnStepEntered override only calls
    /// the base, and only StepName differs.
    /// </summary>
    public class UpgradePopupViewModel : ActivationPopupViewModel
    {
        public UpgradePopupViewModel(ILogger logger, ILicenseInfoViewModel licenseInfoViewModel) : base(logger, licenseInfoViewModel)
        {
        }

        public override void OnStepEntered(object state)
        {
            base.OnStepEntered(state);
        }

        public override string StepName => "UpgradePopup";
    }

    public class ActivationPopupViewModel : TabStepViewModelBase, IModalDialogViewModel, INotifyPropertyChanged
    {
        private string _activationCode;
        private RelayCommand _activateCommand;

        public ILicenseInfoViewModel LicenseInfoViewModel { get; }

        private bool _isInvalidCode;
        private bool _isActivationSuccessful;

        public bool IsInvalidCode
        {
            get => _isInvalidCode;
            set => Set(() => IsInvalidCode, ref _isInvalidCode, value);
        }

        public bool IsActivationSuccessful
        {
            get => _isActivationSuccessful;
            set => Set(() => IsActivationSuccessful, ref _isActivationSuccessful, value);
        }

        public string ActivationCode
        {
            get => _activationCode;
            set
            {
                Set(() => ActivationCode, ref _activationCode, value);
                // Each change re-queries the can-execute check, so the command becomes available
                // as soon as the code is non-empty.
                ActivateCommand.RaiseCanExecuteChanged();
            }
        }

        public RelayCommand ActivateCommand
        {
            get
            {
                return _activateCommand ?? (_activateCommand = new RelayCommand(async () =>
                {
                    // Named constant for the successful outcome of the nullable result below.
                    const bool activated = true;
                    IsInvalidCode = false;
                    IsBusy = true;

                    // The result is three-way: null sends a NoInternetConnection popup, false
                    // marks the code invalid, and true completes activation.
                    var result = await LicenseInfoViewModel.TryActivateAsync(ActivationCode);

                    IsBusy = false;
                    if (result == null)
                    {
                        MessengerInstance.Send(new OpenPopupMessage(OpenPopupMessage.PopupType.NoInternetConnection));
                    }
                    else
                    {
                        if (result.Value == activated)
                        {
                            IsActivationSuccessful = true;
                            MessengerInstance.Send(new Messages.LicenseHasBeenUpdatedMessage(true));
                            // For two seconds between the licence update message and the close
                            // message, IsActivationSuccessful stays true.
                            await Task.Delay(TimeSpan.FromSeconds(2));
                            MessengerInstance.Send(new Messages.ClosePopupWithStepsMessage(true));
                            DialogResult = true;
                        }
                        else
                        {
                            IsInvalidCode = true;
                        }
                    }
                }, () =>
                {
                    // Only a null or empty code disables the command; a code of spaces still
                    // passes.
                    return !string.IsNullOrEmpty(ActivationCode);
                }));
            }
        }

        public ActivationPopupViewModel(ILogger logger, ILicenseInfoViewModel licenseInfoViewModel) : base(logger)
        {
            LicenseInfoViewModel = licenseInfoViewModel;
        }

        public override void OnStepEntered(object state)
        {
            // Each entry starts from a blank code, and setting it to null also disables
            // ActivateCommand through the setter.
            ActivationCode = null;
            IsActivationSuccessful = false;
            IsInvalidCode = false;
        }

        public override int Order => 2;

        public override string StepName => "ActivationPopup";

        /// <summary>
        /// Explicit interface implementation that exposes the inherited DialogResult, which the
        /// activate command sets to true on success.
        /// </summary>
        bool? IModalDialogViewModel.DialogResult => DialogResult;
    }
}
