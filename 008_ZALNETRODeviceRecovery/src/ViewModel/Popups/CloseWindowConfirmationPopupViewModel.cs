/*
 * Backs a modal close-window confirmation. Its one command closes the dialog with a true result. A
 * bindable flag lets the view show a different state when the app is busy.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using ZALNETRO.MVVM.ViewModel;
using MvvmDialogs;
using Ninject.Extensions.Logging;
using System.Windows.Input;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups
{
    public sealed class CloseWindowConfirmationPopupViewModel : CommonDialogViewModel, IModalDialogViewModel
    {
        /// <summary>
        /// The constructor sets this to false and nothing in the class changes it, so it is only
        /// true if another caller sets it after construction.
        /// </summary>
        private bool _isSoftwareBusyWhenClosedActionTriggered;
        public bool IsSoftwareBusyWhenClosedActionTriggered
        {
            get { return _isSoftwareBusyWhenClosedActionTriggered; }
            set { Set(() => IsSoftwareBusyWhenClosedActionTriggered, ref _isSoftwareBusyWhenClosedActionTriggered, value); }
        }

        #region Commands

        private ICommand _closeWindowCommand;
        public ICommand CloseWindowCommand
        {
            get
            {
                return _closeWindowCommand ?? (_closeWindowCommand =
                    new RelayCommand(() =>
                    {
                        // This is the only result this class produces; no command here closes with
                        // false.
                        DialogResult = true;
                    }));
            }
        }


        #endregion
        public CloseWindowConfirmationPopupViewModel(ILogger logger) :  base(logger)
        {
            IsSoftwareBusyWhenClosedActionTriggered = false;
        }
    }
}
