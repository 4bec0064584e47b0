/*
 * Backs a new-device prompt. It has a bindable NewDeviceInfo text that this class never fills
 * itself, and one confirm command that closes the dialog with true.
 */
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using ZALNETRO.MVVM.ViewModel;
using MvvmDialogs;
using Ninject.Extensions.Logging;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups
{
    public class NewDevicePromptPopupViewModel : CommonDialogViewModel, IModalDialogViewModel
    {
        #region Commands

        private ICommand _confirmCommand;
        /// <summary>
        /// Stays null until assigned from outside, since the constructor leaves it unset.
        /// </summary>
        private string _NewDeviceInfo;

        public string NewDeviceInfo
        {
            get { return _NewDeviceInfo; }
            set { Set(() => NewDeviceInfo, ref _NewDeviceInfo, value); }
        }

        public ICommand ConfirmCommand
        {
            get
            {
                return _confirmCommand ?? (_confirmCommand =
                    new RelayCommand(() =>
                    {
                        DialogResult = true;
                    }));
            }
        }

       
        #endregion
        
        public NewDevicePromptPopupViewModel(ILogger logger) : base(logger)
        {
           
        }
    }
}
