/*
 * Modal no-connection popup that holds the license info view model for display and the nullable
 * DialogResult that IModalDialogViewModel requires.
 */
using ZALNETRO.MVVM.ViewModel;
using MvvmDialogs;
using Ninject.Extensions.Logging;

namespace ZALNETRO.Console.ViewModel.Popups
{
    public class NoConnectionPopupViewModel : CommonViewModel, IModalDialogViewModel
    {
		public LicenseInfoViewModel LicenseInfoViewModel { get; }

        public NoConnectionPopupViewModel(ILogger logger, LicenseInfoViewModel licenseInfoViewModel) : base(logger)
        {
			LicenseInfoViewModel = licenseInfoViewModel;
		}

		public bool? DialogResult { get; set; }
    }
}
