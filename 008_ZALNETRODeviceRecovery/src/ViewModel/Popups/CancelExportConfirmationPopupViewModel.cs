/*
 * Confirmation dialog shown while an export runs: Stop sets DialogResult to true and Resume sets
 * it to false, so the caller can read the choice through IModalDialogViewModel.
 */
using GalaSoft.MvvmLight.CommandWpf;
using ZALNETRO.MVVM.ViewModel;
using MvvmDialogs;
using Ninject.Extensions.Logging;
using System.ComponentModel;
using System.Windows.Input;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups
{
    public sealed class CancelExportConfirmationPopupViewModel : CommonDialogViewModel, IModalDialogViewModel, INotifyPropertyChanged
    {
        private ICommand _stopExportCommand;
        public ICommand StopExportCommand
        {
            get
            {
                return _stopExportCommand ?? (_stopExportCommand = new RelayCommand(
                    () =>
                    {
                        DialogResult = true;
                    }));
            }
        }

        private ICommand _resumeExportCommand;
        public ICommand ResumeExportCommand
        {
            get
            {
                return _resumeExportCommand ?? (_resumeExportCommand = new RelayCommand(
                    () =>
                    {
                        DialogResult = false;
                    }));
            }
        }

        public CancelExportConfirmationPopupViewModel(
            ILogger logger)
            : base(logger)
        {
        }

        /// <summary>
        /// Explicit interface implementation that exposes the inherited DialogResult as the modal
        /// dialog result. The dialog service therefore reads the same value the two commands set,
        /// and the class needs no separate field.
        /// </summary>
        bool? IModalDialogViewModel.DialogResult => DialogResult;
    }
}
