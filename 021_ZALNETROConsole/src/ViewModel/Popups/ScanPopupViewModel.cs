/*
 * A popup that offers to scan the most recently connected device. The device is fetched once in
 * the constructor and kept. On load, the popup closes with a false result if there is no device.
 * Otherwise the scan command closes it with true and broadcasts a StartDeviceScanMessage for that
 * device's type.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using ZALNETRO.Console.Messages;
using ZALNETRO.Enums;
using ZALNETRO.MVVM.ViewModel;
using ZALNETRO.WcfClient.Contracts;
using Ninject.Extensions.Logging;

namespace ZALNETRO.Console.ViewModel.Popups
{
    public class ScanPopupViewModel : CommonDialogViewModel
    {
        private readonly ZALNETRO.WcfClient.RecoveryDataServiceReference.Device _lastConnectedDevice;

        /// <summary>
        /// Null-safe, so the view can bind to it before the load check closes a popup that has no
        /// device.
        /// </summary>
        public string DeviceName => _lastConnectedDevice?.Name;

        public LicenseInfoViewModel LicenseInfoViewModel { get; }

        public ScanPopupViewModel(ILogger logger, LicenseInfoViewModel licenseInfoViewModel, ICallbackService callbackService)
            : base(logger)
        {
            this.LicenseInfoViewModel = licenseInfoViewModel;
            _lastConnectedDevice = callbackService.GetLastConnecteDevice();
        }

        #region Commands

        private ICommand _scanCommand;
        public ICommand ScanCommand => _scanCommand ?? (_scanCommand = new RelayCommand(() =>
        {
            DialogResult = true;
            MessengerInstance.Send(new StartDeviceScanMessage(_lastConnectedDevice.Type, null));
        }));

        #endregion

        protected override async Task ExecuteOnLoad()
        {
            await base.ExecuteOnLoad();
            if (_lastConnectedDevice == null)
            {
                DialogResult = false;
            }
        }
    }
}
