using ZALNETRO.Console.ViewModel.Popups;
using ZALNETRO.Console.ViewModel.Tabs;
using Microsoft.Practices.ServiceLocation;

namespace ZALNETRO.Console.ViewModel
{
    /// <summary>
    ///     Locates all the view models in the application.
    /// </summary>
    public class ViewModelLocator
    {
        /// <summary>
        /// Nothing is registered here; ServiceLocator.Current must already be set before any view
        /// binds to these properties, or every getter throws.
        /// </summary>
        public ViewModelLocator()
        {
        }

        /// <summary>
        /// Each getter asks ServiceLocator.Current on every read, so whether bindings share one
        /// instance or get a new one depends on how each type is bound in the container, not on
        /// this class.
        /// </summary>
        public ShellViewModel Shell => ServiceLocator.Current.GetInstance<ShellViewModel>();

        public HomeTabViewModel HomeTab => ServiceLocator.Current.GetInstance<HomeTabViewModel>();

        public StoreTabViewModel StoreTab => ServiceLocator.Current.GetInstance<StoreTabViewModel>();

        public NotifyIconViewModel NotifyIcon => ServiceLocator.Current.GetInstance<NotifyIconViewModel>();

        public ExitConfirmationViewModel ExitConfirmation => ServiceLocator.Current.GetInstance<ExitConfirmationViewModel>();

        public ActivationPopupViewModel ActivationPopup => ServiceLocator.Current.GetInstance<ActivationPopupViewModel>();

        public AboutPopupViewModel AboutPopup => ServiceLocator.Current.GetInstance<AboutPopupViewModel>();

        public UpdatePopupViewModel UpdatePopup => ServiceLocator.Current.GetInstance<UpdatePopupViewModel>();

        public NoConnectionPopupViewModel NoConnectionPopup => ServiceLocator.Current.GetInstance<NoConnectionPopupViewModel>();

        public ScanPopupViewModel ScanPopup => ServiceLocator.Current.GetInstance<ScanPopupViewModel>();

        public ScanDeviceInTrayViewModel ScanDeviceInTray => ServiceLocator.Current.GetInstance<ScanDeviceInTrayViewModel>();

        public AdvertInTrayViewModel AdvertInTray => ServiceLocator.Current.GetInstance<AdvertInTrayViewModel>();

        public ScanCompletedInTrayViewModel ScanCompletedInTray => ServiceLocator.Current.GetInstance<ScanCompletedInTrayViewModel>();

        /// <summary>
        /// Static so it can be called without an instance; it currently releases nothing.
        /// </summary>
        public static void Cleanup()
        {
        }
    }
}
