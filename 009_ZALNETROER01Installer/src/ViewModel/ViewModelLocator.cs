/*
 * Exposes view models to XAML by resolving each one from ServiceLocator.Current on every property
 * read; whether a read returns a shared or a new instance depends on how the container binds that
 * type. Shell is static, while the popup view models are instance properties.
 */
using CommonServiceLocator;

namespace ZALNETRO.ER01Installer.ViewModel
{
	public class ViewModelLocator
	{

		public static ShellViewModel Shell
		{
			// The locator provider has to be set before the first read of any of these properties.
			get { return ServiceLocator.Current.GetInstance<ShellViewModel>(); }
		}

		public Popups.CloseWindowConfirmationPopupViewModel CloseWindowConfirmationPopup
		{
			get { return ServiceLocator.Current.GetInstance<Popups.CloseWindowConfirmationPopupViewModel>(); }
		}

		public Popups.ConfirmUninstallPopupViewModel ConfirmUninstallPopup
		{
			get { return ServiceLocator.Current.GetInstance<Popups.ConfirmUninstallPopupViewModel>(); }
		}

		public Popups.UninstallPreviousInstallationFoundPopupViewModel UninstallPreviousInstallationFoundPopup
		{
			get { return ServiceLocator.Current.GetInstance<Popups.UninstallPreviousInstallationFoundPopupViewModel>(); }
		}

		public Popups.SoftwareRunningInstancePopupViewModel SoftwareRunningInstancePopup
		{
			get { return ServiceLocator.Current.GetInstance<Popups.SoftwareRunningInstancePopupViewModel>(); }
		}

		public static void Cleanup()
		{
		}

	}
}
