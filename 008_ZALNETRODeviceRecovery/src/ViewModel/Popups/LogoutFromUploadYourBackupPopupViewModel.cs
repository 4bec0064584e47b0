/*
 * Confirms logging out from the backup upload flow. ConfirmLogOutCommand sends a
 * LogOutFromUploadYourBackupMessage carrying true and then sets DialogResult to true.
 */
using GalaSoft.MvvmLight.CommandWpf;
using ZALNETRO.DeviceRecovery.Messages;
using ZALNETRO.MVVM.ViewModel;
using Ninject.Extensions.Logging;
using System.Windows.Input;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups
{
    public sealed class LogoutFromUploadYourBackupPopupViewModel : CommonDialogViewModel
    {
        private ICommand _confirmExitScanResultCommand;

        public LogoutFromUploadYourBackupPopupViewModel(ILogger logger) : base(logger)
        {
        }

        public ICommand ConfirmLogOutCommand
        {
            get
            {
                // Built on first read and cached, so bindings always get the same instance. The
                // message is sent before the result is set.
                return _confirmExitScanResultCommand ?? (_confirmExitScanResultCommand = new RelayCommand(() =>
                {
                    MessengerInstance.Send(new LogOutFromUploadYourBackupMessage(true));
                    DialogResult = true;
                }));
            }
        }
    }
}
