/*
 * Backs a confirmation dialog whose command sends a cancel-download message carrying true through
 * the messenger and then sets DialogResult to true.
 */
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using ZALNETRO.DeviceRecovery.Messages;
using ZALNETRO.MVVM.ViewModel;
using Ninject.Extensions.Logging;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups
{
	public sealed class CancelConfirmationPopupViewModel : CommonDialogViewModel
	{
		private ICommand _cancelCommand;
		
		public CancelConfirmationPopupViewModel(ILogger logger) 
			: base(logger)
		{
		}

		public ICommand CancelCommand
		{
			get
			{
				// The command is built on first read, and later reads return the same instance.
				return _cancelCommand ??= new RelayCommand(() => 
				{
					MessengerInstance.Send(new CancelDownloadIcloudBackupMessage(true));
					DialogResult = true;
				});
			}
		}
	}
}
