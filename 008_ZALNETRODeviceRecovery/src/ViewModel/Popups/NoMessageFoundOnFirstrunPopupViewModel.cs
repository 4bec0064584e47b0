/*
 * Popup whose re-scan command tells listeners to return the tab to its first step and then reports
 * DialogResult true to the code that opened it.
 */
using ZALNETRO.DeviceRecovery.Messages;
using ZALNETRO.MVVM.ViewModel;
using Ninject.Extensions.Logging;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups
{
    public sealed class NoMessageFoundOnFirstrunPopupViewModel : CommonDialogViewModel
    {
        #region Private members

        private ICommand _reScanCommand;

        #endregion

        #region Public members

        /// <summary>
        /// Re-Scan Command
        /// </summary>
        public ICommand ReScanCommand
        {
            get
            {
                // Created lazily on first read and reused for every later read.
                return _reScanCommand ?? (_reScanCommand = new RelayCommand(() =>
                {
                    // MVVM Light's Messenger delivers synchronously, so recipients have already
                    // handled the message before DialogResult becomes true.
                    MessengerInstance.Send(new GoBackToFirstStepOfTabMessage());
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
        public NoMessageFoundOnFirstrunPopupViewModel(ILogger logger)
            : base(logger)
        {
        }

        #endregion
    }
}
