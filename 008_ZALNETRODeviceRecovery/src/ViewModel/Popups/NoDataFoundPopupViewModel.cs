using ZALNETRO.DeviceRecovery.Messages;
using ZALNETRO.MVVM.ViewModel;
using Ninject.Extensions.Logging;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups
{
    /// <summary>
    /// ViewModel for <see cref="NoDataFoundPopupViewModel"/>
    /// </summary>
    public sealed class NoDataFoundPopupViewModel : CommonDialogViewModel
    {
        private ICommand _newScanCommand;

        /// <summary>
        /// Command to set on button New Scan
        /// </summary>
        public ICommand NewScanCommand
        {
            get
            {
                return _newScanCommand ?? (_newScanCommand = new RelayCommand(() =>
                {
                    // The tab is sent back to its first step before the dialog closes, whatever
                    // the caller does with the result.
                    MessengerInstance.Send(new GoBackToFirstStepOfTabMessage());
                    DialogResult = true;
                }));
            }
        }
        #region Constructors

        /// <summary>
        /// Creates the dialog ViewModel
        /// </summary>
        /// <param name="logger"></param>
        public NoDataFoundPopupViewModel(ILogger logger)
            : base(logger)
        {
        }
        
        #endregion
    }
}
