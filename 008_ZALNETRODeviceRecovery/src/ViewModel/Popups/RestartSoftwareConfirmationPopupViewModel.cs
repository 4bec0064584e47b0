/*
 * Confirmation popup whose one command answers yes by setting DialogResult true for the code that
 * asked for the confirmation.
 */
using ZALNETRO.MVVM.ViewModel;
using Ninject.Extensions.Logging;
using System.Windows.Input;
using ED.Shared.Messages;
using GalaSoft.MvvmLight.CommandWpf;
using MvvmDialogs;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups
{
    /// <summary>
    /// Implementing IModalDialogViewModel lets a dialog service show it modally and read
    /// DialogResult afterwards.
    /// </summary>
    public sealed class RestartSoftwareConfirmationPopupViewModel : CommonDialogViewModel, IModalDialogViewModel
    {
        #region Private members
        private ICommand _closeWindowCommand;
        #endregion

        #region Constructors

        /// <summary>
        /// Creates the dialog ViewModel
        /// </summary>
        /// <param name="logger"></param>
        public RestartSoftwareConfirmationPopupViewModel(ILogger logger)
            : base(logger)
        {
        }

        #endregion
        #region Commands
        /// <summary>
        /// Gets command closing the dialog with confirmation
        /// </summary>
        public ICommand CloseWindowCommand
        {
            get
            {
                // Lazily created and cached, so repeated reads of CloseWindowCommand return one
                // instance.
                return _closeWindowCommand ?? (_closeWindowCommand = new RelayCommand(() =>
                {
                    // True is the only value this command produces.
                    DialogResult = true;
                }));
            }
        }
        #endregion
    }
}
