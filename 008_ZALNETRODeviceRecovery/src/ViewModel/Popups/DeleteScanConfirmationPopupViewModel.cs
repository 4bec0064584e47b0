/*
 * Confirms deleting a saved scan. The single command broadcasts a delete message and closes the
 * dialog with true. There is no command here for declining.
 */
using ZALNETRO.DeviceRecovery.Messages;
using ZALNETRO.MVVM.ViewModel;
using MvvmDialogs;
using Ninject.Extensions.Logging;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups
{
    public sealed class DeleteScanConfirmationPopupViewModel : CommonDialogViewModel, IModalDialogViewModel
    {
        #region Commands

        private ICommand _deleteCommand;
        public ICommand DeleteCommand
        {
            get
            {
                return _deleteCommand ?? (_deleteCommand =
                    new RelayCommand(() =>
                    {
                        // The message is always built with true; this class never sends a false
                        // one.
                        MessengerInstance.Send(new DeleteSavedScanMessage(true));
                        DialogResult = true;

                    }));
            }
        }

        #endregion
        public DeleteScanConfirmationPopupViewModel(ILogger logger) : base(logger)
        {
        }
    }
}
