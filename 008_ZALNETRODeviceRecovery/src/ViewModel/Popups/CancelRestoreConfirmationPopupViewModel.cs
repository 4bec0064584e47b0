/*
 * Backs a modal confirm dialog for stopping a restore. Confirming sends a restore-cancel message
 * over the messenger and closes with a true result. Resuming only closes with false.
 */
using ZALNETRO.DeviceRecovery.Messages;
using ZALNETRO.MVVM.ViewModel;
using MvvmDialogs;
using Ninject.Extensions.Logging;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups
{
    public sealed class CancelRestoreConfirmationPopupViewModel : CommonDialogViewModel, IModalDialogViewModel
    {
        #region Commands

        private ICommand _stopRestoreCommand;
        public ICommand StopRestoreCommand
        {
            get
            {
                // The command is built on the first read and cached in the field, so every binding
                // gets the same instance.
                return _stopRestoreCommand ?? (_stopRestoreCommand =
                    new RelayCommand(() =>
                    {
                        // MvvmLight's messenger delivers synchronously, so registered recipients
                        // handle the cancel before DialogResult is set.
                        MessengerInstance.Send(new CancelOperationMessage(CancelOperationMessage.OperationType.Restore));
                        DialogResult = true;
                    }));
            }
        }

        private ICommand _resumeRestoreCommand;
        public ICommand ResumeRestoreCommand
        {
            get
            {
                return _resumeRestoreCommand ?? (_resumeRestoreCommand =
                    new RelayCommand(() =>
                    {
                        DialogResult = false;
                    }));
            }
        }

        #endregion
        public CancelRestoreConfirmationPopupViewModel(ILogger logger) : base(logger)
        {
        }
    }
}
