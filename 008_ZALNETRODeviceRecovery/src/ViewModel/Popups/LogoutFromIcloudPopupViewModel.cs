/*
 * Backs a logout confirmation dialog whose command sends a log-out-from-iCloud message carrying
 * true through the messenger and then sets DialogResult to true.
 */
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using ZALNETRO.DeviceRecovery.Messages;
using ZALNETRO.MVVM.ViewModel;
using Ninject.Extensions.Logging;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups
{
	public sealed class LogoutFromIcloudPopupViewModel : CommonDialogViewModel
	{
		private ICommand _confirmExitScanResultCommand;
		public ICommand ConfirmLogOutCommand
		{
			get
			{
				// The command is created on first read and reused afterwards.
				return _confirmExitScanResultCommand ??= new RelayCommand(() => 
				{
					MessengerInstance.Send(new LogOutFromICloudMessage(true));
					DialogResult = true;
				});
			}
		}

		public LogoutFromIcloudPopupViewModel(ILogger logger) 
			: base(logger)
		{
		}
	}
}
