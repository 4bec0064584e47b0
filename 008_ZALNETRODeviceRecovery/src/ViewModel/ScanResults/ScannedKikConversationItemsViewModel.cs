/*
 * Shows scanned Kik conversations through the shared scan-items base, typed to KikConversation.
 * Display type and the switch option keep the base's defaults.
 */
using ED.Shared.Data;
using ED.Shared.ScanItems.Base;
using Ninject.Extensions.Logging;
using ZALNETRO.MVVM.ViewModel;

namespace ZALNETRO.DeviceRecovery.ViewModel.ScanResults
{
    public sealed class ScannedKikConversationItemsViewModel : ScanItemsViewModel
    {
        public ScannedKikConversationItemsViewModel(ILogger logger, string header, ILicenseInfoViewModel licenseInfoViewModel, string subHeader = null, bool isSubfolder = false)
            : base(logger, licenseInfoViewModel, typeof(KikConversation), isSubfolder, header, subHeader, true, true)
        {
        }
    }
}
