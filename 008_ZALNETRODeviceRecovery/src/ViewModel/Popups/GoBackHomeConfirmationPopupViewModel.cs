/*
 * Backs a yes-only confirmation popup shown before returning to the home screen: its single
 * command records an affirmative DialogResult for the code that opened the dialog.
 */
using ZALNETRO.MVVM.ViewModel;
using Ninject.Extensions.Logging;
using System.Windows.Input;
using ZALNETRO.DeviceRecovery.Messages;
using GalaSoft.MvvmLight.CommandWpf;
using MvvmDialogs;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups
{
    /// <summary>
    /// ViewModel for dialog User shall confirm going back home
    /// </summary>
    public sealed class GoBackHomeConfirmationPopupViewModel : CommonDialogViewModel, IModalDialogViewModel
    {
        #region Private members

        /// <summary>
        /// Cached command instance, created on the first read of YesCommand.
        /// </summary>
        private ICommand _yesCommand;
        #endregion

        #region Commands

        public ICommand YesCommand
        {
            get
            {
                // The ?? assignment builds the RelayCommand once, so every binding gets the same
                // instance.
                return _yesCommand ?? (_yesCommand = new RelayCommand(() =>
                {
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
        public GoBackHomeConfirmationPopupViewModel(ILogger logger)
            : base(logger)
        {
        }

        #endregion
    }
}
