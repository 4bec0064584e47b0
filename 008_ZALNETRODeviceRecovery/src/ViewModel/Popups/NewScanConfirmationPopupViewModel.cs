using ZALNETRO.MVVM.ViewModel;
using Ninject.Extensions.Logging;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups
{
    /// <summary>
    /// ViewModel for dialog User shall confirm leaving scan results for a new scan
    /// </summary>
    public sealed class NewScanConfirmationPopupViewModel : CommonDialogViewModel
    {
        #region Private members
        private ICommand _confirmExitScanResultCommand;
        #endregion

        #region Commands
        /// <summary>
        /// Gets command Confirm Exit and goto normal flow
        /// </summary>
        public ICommand ConfirmExitScanResultCommand
        {
            get
            {
                return _confirmExitScanResultCommand ??
                (_confirmExitScanResultCommand = new RelayCommand(() =>
                {
                    // Setting true is the confirmation to leave the scan results for a new scan.
                    // No other command sets a result.
                    DialogResult = true;
                }));
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Creates the dialog ViewModel
        /// </summary>
        /// <param name="logger"></param>
        public NewScanConfirmationPopupViewModel(ILogger logger)
            : base(logger)
        {
        }

        #endregion
    }
}
