/*
 * Shows a general device error popup whose title and message the caller assigns before display.
 * Its only command, CloseWindowCommand, sets DialogResult to true, and the explicit
 * IModalDialogViewModel.DialogResult forwards to the inherited DialogResult so the dialog service
 * reads the same value.
 */
using GalaSoft.MvvmLight.CommandWpf;
using ZALNETRO.MVVM.ViewModel;
using MvvmDialogs;
using Ninject.Extensions.Logging;
using System.Windows.Input;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups
{
    public sealed class DeviceGeneralExceptionHandlingPopupViewModel : CommonDialogViewModel , IModalDialogViewModel
    {
        private ICommand _closeWindowCommand;

        /// <summary>
        /// Plain auto-properties that raise no change notification, so values assigned after the
        /// view has bound are not pushed to it.
        /// </summary>
        public string GeneralExceptionHandlingPopupExceptionTitle { get; set; }
        public string GeneralExceptionHandlingPopupExceptionMessage { get; set; }

        public DeviceGeneralExceptionHandlingPopupViewModel(ILogger logger) : base(logger)
        {
        }

        public ICommand CloseWindowCommand
        {
            get
            {
                return _closeWindowCommand ?? (_closeWindowCommand = new RelayCommand(() =>
                {
                    DialogResult = true;
                }));
            }
        }

        bool? IModalDialogViewModel.  DialogResult
        {
            get
            {
                return DialogResult;
            }
        }
    }
}
