/*
 * Shows scanned conversations through the shared scan-items base, typed to Conversation. It hides
 * the display-type switch but keeps the base's display type. It takes the shell and recovery-state
 * view models from the global service locator.
 */
using ED.Shared.Data;
using ED.Shared.ScanItems.Base;
using Ninject.Extensions.Logging;
using ZALNETRO.MVVM.ViewModel;

namespace ZALNETRO.DeviceRecovery.ViewModel.ScanResults
{
    public sealed class ScannedConversationItemsViewModel : ScanItemsViewModel
    {
        private ShellViewModel _shellViewModel;
        private readonly RecoveryStateViewModel _recoveryStateViewModel;

        /// <summary>
        /// Resolved on first access and cached in _shellViewModel for later reads.
        /// </summary>
        private ShellViewModel ShellViewModel
        {
            get
            {
                return _shellViewModel ?? (_shellViewModel = CommonServiceLocator.ServiceLocator.Current.GetInstance<ShellViewModel>());
            }
        }

        public ScannedConversationItemsViewModel(ILogger logger, string header, ILicenseInfoViewModel licenseInfoViewModel, string subHeader = null, bool isSubfolder = false)
            : base(logger, licenseInfoViewModel, typeof(Conversation), isSubfolder, header, subHeader, true, true)
        {
            AreDisplayTypeOptionsAvailable = false;
            // Resolved once, at construction, unlike the lazily fetched shell.
            _recoveryStateViewModel = CommonServiceLocator.ServiceLocator.Current.GetInstance<RecoveryStateViewModel>();
        }
    }
}
