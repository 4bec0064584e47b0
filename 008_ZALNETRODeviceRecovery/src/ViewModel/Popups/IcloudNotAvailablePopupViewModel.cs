/*
 * Tells the user that iCloud is unavailable. Its single OK command sets DialogResult to false, so
 * acknowledging reports a negative result rather than a confirmation.
 */
using GalaSoft.MvvmLight.CommandWpf;
using ZALNETRO.DeviceRecovery.Messages;
using ZALNETRO.MVVM.ViewModel;
using Ninject.Extensions.Logging;
using System.Windows.Input;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups
{
    public sealed class IcloudNotAvailablePopupViewModel : CommonDialogViewModel
    {
        private ICommand _okCommand;

        public IcloudNotAvailablePopupViewModel(ILogger logger) : base(logger)
        {
        }

        public ICommand OkCommand
        {
            get
            {
                // Created once on first read and reused afterwards.
                return _okCommand ?? (_okCommand = new RelayCommand(() =>
                {
                    DialogResult = false;
                }));
            }
        }
    }
}
