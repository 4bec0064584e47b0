/*
 * A popup view model for entering an activation code. The command is enabled only while a code is
 * present, and it hands the code to the shared LicenseInfoViewModel. The three-state result sets
 * one of three flags for the view: success, invalid code or no connection. IsBusy covers the wait.
 */
using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using ZALNETRO.MVVM.ViewModel;
using Ninject.Extensions.Logging;

namespace ZALNETRO.Console.ViewModel.Popups
{
    public sealed class ActivationPopupViewModel : CommonDialogViewModel
    {
        public LicenseInfoViewModel LicenseInfoViewModel { get; }

        public ActivationPopupViewModel(ILogger logger, LicenseInfoViewModel licenseInfoViewModel) : base(logger)
        {
            this.LicenseInfoViewModel = licenseInfoViewModel;
        }

        private bool _isInvalidCode;

        public bool IsInvalidCode
        {
            get { return _isInvalidCode; }
            set { Set(() => IsInvalidCode, ref _isInvalidCode, value); }
        }

        private bool _isNoConnection;

        public bool IsNoConnection
        {
            get { return _isNoConnection; }
            set { Set(() => IsNoConnection, ref _isNoConnection, value); }
        }

        private bool _isActivationSuccessful;

        public bool IsActivationSuccessful
        {
            get { return _isActivationSuccessful; }
            set { Set(() => IsActivationSuccessful, ref _isActivationSuccessful, value); }
        }

        private string _activationCode;

        public string ActivationCode
        {
            get { return _activationCode; }
            set
            {
                Set(() => ActivationCode, ref _activationCode, value);
                // Typing changes whether the command may run, so CanExecute has to be requeried.
                // Without this call the button would keep its old enabled state.
                ActivateCommand.RaiseCanExecuteChanged();
            }
        }

        private RelayCommand _activateCommand;
        public RelayCommand ActivateCommand => _activateCommand ?? (_activateCommand = new RelayCommand(async () =>
                {
                    // Both error flags are cleared first so that an earlier failure does not stay
                    // visible during a retry.
                    IsInvalidCode = false;
                    IsNoConnection = false;
                    IsBusy = true;

                    var activated = await LicenseInfoViewModel.TryActivateAsync(ActivationCode);
                    // The result is a nullable bool: true means activated, false means the code
                    // was rejected, and null is treated as no connection.
                    if (activated == true)
                    {
                        IsActivationSuccessful = true;
                        // The success state stays visible for two seconds. After that, the dialog
                        // result is set only if nothing else has set one in the meantime.
                        await Task.Delay(TimeSpan.FromSeconds(2));
                        if (DialogResult == null)
                        {
                            DialogResult = true;
                        }
                    }
                    else if (activated == false)
                    {
                        IsInvalidCode = true;
                    }
                    else
                    {
                        IsNoConnection = true;
                    }

                    IsBusy = false;
                },
                () => !string.IsNullOrEmpty(ActivationCode)));
    }
}
