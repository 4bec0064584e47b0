using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using ZALNETRO.MVVM.ViewModel;
using MvvmDialogs;
using Ninject.Extensions.Logging;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups
{
    /// <summary>
    /// ViewModel for dialog Connected device is encrypted and not compatible with the incremental backup 
    /// </summary>
    public sealed class EncryptedDeviceNotCompatibleWithIncBackupViewModel : CommonDialogViewModel, IModalDialogViewModel
    {
        #region Private members

        private ICommand _okCommand;
        #endregion


        #region Commands

        /// <summary>
        /// Gets Ok Command 
        /// </summary>
        public ICommand OkCommand
        {
            get
            {
                // OK closes with false. The dialog only informs, so acknowledging it confirms
                // nothing.
                return _okCommand ?? (_okCommand = new RelayCommand(() =>
                {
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
        public EncryptedDeviceNotCompatibleWithIncBackupViewModel(ILogger logger)
            : base(logger)
        {
        }

        #endregion
    }
}
