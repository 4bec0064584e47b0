/*
 * Backs a modal popup that shows an exception title and message and closes when its close command
 * runs. The dialog host reads the result through the explicit IModalDialogViewModel member.
 */
using System.ComponentModel;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using ZALNETRO.MVVM.ViewModel;
using MvvmDialogs;
using Ninject.Extensions.Logging;

namespace ED.Shared.ViewModels.Popups
{
    public sealed class DeviceGeneralExceptionHandlingPopupViewModel : CommonDialogViewModel, IModalDialogViewModel, INotifyPropertyChanged
    {

        private ICommand _closeWindowCommand;

        /// <summary>
        /// Built lazily on first read, so every binding gets the same command instance. Running it
        /// only sets DialogResult to true, which closes the dialog.
        /// </summary>
        public ICommand CloseWindowCommand => _closeWindowCommand ??
                                              (_closeWindowCommand = new RelayCommand(() =>
                                                                                      {
                                                                                          DialogResult = true;
                                                                                      }));

        public string GeneralExceptionHandlingPopupExceptionTitle { get; set; }
        public string GeneralExceptionHandlingPopupExceptionMessage { get; set; }

        public DeviceGeneralExceptionHandlingPopupViewModel(ILogger logger) : base(logger)
        {
        }

        /// <summary>
        /// Explicit interface member that exposes the base DialogResult to MvvmDialogs, which
        /// watches it to close the window.
        /// </summary>
        bool? IModalDialogViewModel.DialogResult => base.DialogResult;
    }
}
