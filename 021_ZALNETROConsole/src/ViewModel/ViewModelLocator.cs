/*
 * Exposes view models as properties for binding. Each property resolves its view model through the
 * current CommonServiceLocator on every read, with no caching, so whether instances are shared
 * depends on how the container registers them. Tab view models are found by enumerating every
 * TabViewModelBase instance and picking the one of the requested type.
 */
using System.Linq;
using ZALNETRO.Console.ViewModel.Popups;
using ZALNETRO.Console.ViewModel.Tabs;
using ZALNETRO.MVVM.ViewModel;
using CommonServiceLocator;

namespace ZALNETRO.Console.ViewModel
{
    /// <summary>
    ///     Locates all the view models in the application.
    /// </summary>
    public class ViewModelLocator
    {
        public ViewModelLocator()
        {
        }

        /// <summary>
        /// Resolved on each access rather than stored in the locator.
        /// </summary>
        public ShellViewModel Shell => ServiceLocator.Current.GetInstance<ShellViewModel>();

        /// <summary>
        /// Tab resolves every registered tab on each read. Single throws InvalidOperationException
        /// if no tab, or more than one tab, has the requested type.
        /// </summary>
        public HomeTabViewModel HomeTab => Tab<HomeTabViewModel>();

        public StoreTabViewModel StoreTab => Tab<StoreTabViewModel>();

        public ConfigurationViewModel Configuration => ServiceLocator.Current.GetInstance<ConfigurationViewModel>();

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
        /// The tabs are bound only as TabViewModelBase (singletons): the one of type T among them.
        /// </summary>
        private static T Tab<T>() => ServiceLocator.Current.GetAllInstances<TabViewModelBase>().OfType<T>().Single();

        public static void Cleanup()
        {
        }
    }
}
