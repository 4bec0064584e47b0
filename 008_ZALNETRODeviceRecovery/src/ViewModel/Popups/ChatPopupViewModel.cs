/*
 * Drives a chat dialog's loading flag, which is set when the view model is constructed and cleared
 * by the load hook after a fixed 2.5-second wait.
 */
using System;
using System.Threading.Tasks;
using ZALNETRO.MVVM.ViewModel;
using Ninject.Extensions.Logging;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups
{
	public sealed class ChatPopupViewModel : CommonDialogViewModel
	{
		private bool _isLoading;
		public bool IsLoading
		{
			get => _isLoading;
			set => Set(() => IsLoading, ref _isLoading, value);
		}

		public ChatPopupViewModel(ILogger logger) 
			: base(logger)
		{
			IsLoading = true;
		}

		protected override async Task ExecuteOnLoad()
		{
			await Task.Delay(TimeSpan.FromSeconds(2.5));
			IsLoading = false;
		}
	}
}
