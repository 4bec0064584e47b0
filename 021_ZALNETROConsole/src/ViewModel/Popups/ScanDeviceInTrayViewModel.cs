/*
 * Tray prompt offering to scan the device that the callback service last reported. The device is
 * read once, in the constructor. On load, a missing device makes the dialog set its result to
 * false. Otherwise Scan sets true and broadcasts a StartDeviceScanMessage for that device's type
 * without a scan id.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using ZALNETRO.Console.Messages;
using ZALNETRO.MVVM.ViewModel;
using ZALNETRO.WcfClient.Contracts;
using ZALNETRO.WcfClient.RecoveryDataServiceReference;
using GalaSoft.MvvmLight.Command;
using Ninject.Extensions.Logging;

namespace ZALNETRO.Console.ViewModel.Popups
{
	public class ScanDeviceInTrayViewModel : CommonDialogViewModel
    {
		private readonly Device _lastConnectedDevice;
		private ICommand _scanCommand;
		private ICommand _closeCommand;

		/// <summary>
		/// The null-conditional access lets the view bind to null instead of throwing when no
		/// device was found.
		/// </summary>
		public string DeviceName => _lastConnectedDevice?.Name;

		public ICommand ScanCommand => _scanCommand ?? (_scanCommand = new RelayCommand(() =>
        {
            DialogResult = true;
            MessengerInstance.Send(new StartDeviceScanMessage(_lastConnectedDevice.Type));
        }));

		public ICommand CloseCommand => _closeCommand ?? (_closeCommand = new RelayCommand(() => DialogResult = false));

		public LicenseInfoViewModel LicenseInfoViewModel { get; }

		public ScanDeviceInTrayViewModel(ILogger logger, LicenseInfoViewModel licenseInfoViewModel, ICallbackService callbackService) : base(logger)
        {
			LicenseInfoViewModel = licenseInfoViewModel;
			_lastConnectedDevice = callbackService.GetLastConnecteDevice();
		}

		protected override async Task ExecuteOnLoad()
		{
			await base.ExecuteOnLoad();
			if (_lastConnectedDevice == null) DialogResult = false;
		}
    }
}
