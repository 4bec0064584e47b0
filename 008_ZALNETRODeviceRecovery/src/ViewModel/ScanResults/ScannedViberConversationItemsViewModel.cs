/*
 * Shows scanned Viber conversations through the shared scan-items base, typed to
 * ViberConversation. It hides the display-type switch but keeps the base's display type.
 */
using ED.Shared.Data;
using ED.Shared.ScanItems.Base;
using Ninject.Extensions.Logging;
using ZALNETRO.MVVM.ViewModel;

namespace ZALNETRO.DeviceRecovery.ViewModel.ScanResults
{
    public sealed class ScannedViberConversationItemsViewModel : ScanItemsViewModel
    {
        public ScannedViberConversationItemsViewModel(ILogger logger, string header, ILicenseInfoViewModel licenseInfoViewModel, string subHeader = null, bool isSubfolder = false)
            : base(logger, licenseInfoViewModel, typeof(ViberConversation), isSubfolder, header, subHeader, true, true)
        {
            AreDisplayTypeOptionsAvailable = false;
        }
    }
}
