/*
 * Confirms deletion of an iCloud backup. DeleteCommand broadcasts a DeleteIcloudBackupMessage
 * carrying true and then sets DialogResult to true.
 */
using GalaSoft.MvvmLight.CommandWpf;
using ZALNETRO.DeviceRecovery.Messages;
using ZALNETRO.MVVM.ViewModel;
using Ninject.Extensions.Logging;
using System.Windows.Input;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups
{
    public sealed class DeleteIcloudBackupConfirmationPopupViewModel : CommonDialogViewModel
    {
        private ICommand _deleteCommand;

        public DeleteIcloudBackupConfirmationPopupViewModel(ILogger logger) : base(logger)
        {
        }

        public ICommand DeleteCommand
        {
            get
            {
                // Created on first read and cached in the field, so every later read returns the
                // same command instance.
                return _deleteCommand ?? (_deleteCommand = new RelayCommand(() =>
                    {
                        // The message goes out before DialogResult is set, so listeners get the
                        // delete request before the dialog's result changes.
                        MessengerInstance.Send(new DeleteIcloudBackupMessage(true));
                        DialogResult = true;
                    }));
            }
        }
    }
}
