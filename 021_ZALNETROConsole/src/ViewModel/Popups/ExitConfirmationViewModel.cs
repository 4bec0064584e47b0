/*
 * A confirmation popup for quitting. Its only command broadcasts a ShutdownMessage on the
 * messenger and leaves the actual shutdown to whoever receives it.
 */
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using ZALNETRO.Console.Messages;
using ZALNETRO.MVVM.ViewModel;
using Ninject.Extensions.Logging;

namespace ZALNETRO.Console.ViewModel.Popups
{
    public class ExitConfirmationViewModel : CommonViewModel
    {
        public LicenseInfoViewModel LicenseInfoViewModel { get; }

        private ICommand _confirmCommand;
        public ExitConfirmationViewModel(ILogger logger,LicenseInfoViewModel licenseInfoViewModel) : base(logger)
        {
            this.LicenseInfoViewModel = licenseInfoViewModel;
        }

        /// <summary>
        /// Created lazily on first access and then cached, so bindings always get the same command
        /// instance.
        /// </summary>
        public ICommand ConfirmCommand => _confirmCommand ?? (_confirmCommand = new RelayCommand(() =>
        {
            MessengerInstance.Send(new ShutdownMessage());
        }));
    }
}
