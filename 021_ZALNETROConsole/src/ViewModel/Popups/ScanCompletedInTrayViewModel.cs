/*
 * Tray notice shown after a scan, offering to view the results or dismiss. View sets a true dialog
 * result, then broadcasts a StartDeviceScanMessage for an iPhone carrying the scan id from the
 * shared scan state. Close only sets false.
 */
using System.Windows.Input;
using ZALNETRO.Console.Messages;
using ZALNETRO.Enums;
using ZALNETRO.MVVM.ViewModel;
using Ninject.Extensions.Logging;
using GalaSoft.MvvmLight.Command;

namespace ZALNETRO.Console.ViewModel.Popups
{
	public class ScanCompletedInTrayViewModel : CommonDialogViewModel
    {
		private ICommand _closeCommand;
		private ICommand _viewCommand;

        private string _backupName;
        public string BackupName
        {
            get => _backupName;
            // Set raises a property-changed notification only when the value actually differs.
            set => Set(() => BackupName, ref _backupName, value);
        }

        public ICommand ViewCommand => _viewCommand ?? (_viewCommand = new RelayCommand(() =>
        {
            DialogResult = true;
            // ScanDescription must be non-null here. Otherwise the access throws after
            // DialogResult is already true and before any message is sent.
            MessengerInstance.Send(new StartDeviceScanMessage(DeviceType.Iphone, ScanStateViewModel.ScanDescription.ScanId));
        }));

        public ICommand CloseCommand => _closeCommand ?? (_closeCommand = new RelayCommand(() => DialogResult = false));

		public LicenseInfoViewModel LicenseInfoViewModel { get; }

        public ScanStateViewModel ScanStateViewModel { get; }

        public ScanCompletedInTrayViewModel(ILogger logger, LicenseInfoViewModel licenseInfoViewModel, ScanStateViewModel scanStateViewModel) : base(logger)
        {
			LicenseInfoViewModel = licenseInfoViewModel;
            ScanStateViewModel = scanStateViewModel;
		}
    }
}
