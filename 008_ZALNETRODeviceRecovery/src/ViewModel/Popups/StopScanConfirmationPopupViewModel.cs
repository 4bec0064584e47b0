/*
 * Backs the stop-scan confirmation. One command closes the dialog with true and the other with
 * false. No message is sent, so the caller acts on the result alone.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using ZALNETRO.MVVM.ViewModel;
using MvvmDialogs;
using Ninject.Extensions.Logging;
using System.Windows.Input;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups
{
    public sealed class StopScanConfirmationPopupViewModel : CommonDialogViewModel, IModalDialogViewModel
    {
        #region Commands

        private ICommand _stopScanCommand;
        public ICommand StopScanCommand
        {
            get
            {
                return _stopScanCommand ?? (_stopScanCommand =
                    new RelayCommand(() =>
                    {
                        DialogResult = true;
                    }));
            }
        }

        private ICommand _cancelScanCommand;
        /// <summary>
        /// Closes with false, the counterpart to StopScanCommand's true, and has no other effect.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                return _cancelScanCommand ?? (_cancelScanCommand =
                    new RelayCommand(() =>
                    {
                        DialogResult = false;
                    }));
            }
        }

        #endregion
        public StopScanConfirmationPopupViewModel(ILogger logger) : base(logger)
        {
        }
    }
}
