/*
 * Acknowledge-only popup: its single OK command ends it with DialogResult false, so the caller
 * gets no choice to act on.
 */
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using ZALNETRO.MVVM.ViewModel;
using MvvmDialogs;
using Ninject.Extensions.Logging;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups
{
    /// <summary>
    /// ViewModel for <see cref="NoUpdateAvailablePopupViewModel"/>
    /// </summary>
    public sealed class NoUpdateAvailablePopupViewModel : CommonDialogViewModel, IModalDialogViewModel
    {
        #region Private members
        /// <summary>
        /// Backing field for OkCommand, filled on first access.
        /// </summary>
        private ICommand _okCommand;
        #endregion

        #region Commands

        /// <summary>
        /// Gets Ok command
        /// </summary>
        public ICommand OkCommand
        {
            get
            {
                // Built once through ??, then the same RelayCommand is returned on every read.
                return _okCommand ?? (_okCommand = new RelayCommand(() =>
                {
                    // OK reports false, so a caller that tests for true takes no further action
                    // after this popup.
                    DialogResult = false;
                }));
            }
        }

        #endregion
        #region Constructors

        /// <summary>
        /// Creates the dialog ViewModel
        /// </summary>
        /// <param name="logger"></param>
        public NoUpdateAvailablePopupViewModel(ILogger logger)
            : base(logger)
        {
        }

        #endregion
    }
}
