/*
 * Tray advert dialog that shows the shared license info and closes with a false dialog result when
 * CloseCommand runs.
 */
using System.Windows.Input;
using ZALNETRO.MVVM.ViewModel;
using Ninject.Extensions.Logging;
using GalaSoft.MvvmLight.Command;

namespace ZALNETRO.Console.ViewModel.Popups
{
	public class AdvertInTrayViewModel : CommonDialogViewModel
    {
		private ICommand _closeCommand;

		public LicenseInfoViewModel LicenseInfoViewModel { get; }

		/// <summary>
		/// Built on first read and cached, so every binding gets the same command instance.
		/// </summary>
		public ICommand CloseCommand => _closeCommand ?? (_closeCommand = new RelayCommand(() => DialogResult = false));

		public AdvertInTrayViewModel(ILogger logger, LicenseInfoViewModel licenseInfoViewModel) : base(logger)
		{
			LicenseInfoViewModel = licenseInfoViewModel;
		}
    }
}
