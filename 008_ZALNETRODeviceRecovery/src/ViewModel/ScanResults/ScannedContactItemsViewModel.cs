/*
 * Shows scanned contacts through the shared scan-items base, typed to Contact. It uses a list
 * layout with the display-type switch turned off.
 */
using ED.Shared.Data;
using ED.Shared.ScanItems.Base;
using Ninject.Extensions.Logging;
using ZALNETRO.MVVM.ViewModel;

namespace ZALNETRO.DeviceRecovery.ViewModel.ScanResults
{
    public sealed class ScannedContactItemsViewModel: ScanItemsViewModel
    {
        public ScannedContactItemsViewModel(ILogger logger, string header, ILicenseInfoViewModel licenseInfoViewModel, string subHeader = null, bool isSubfolder = false)
            : base(logger, licenseInfoViewModel, typeof(Contact), isSubfolder, header, subHeader, true, true)

        {
            DisplayType = DisplayTypes.List;
            AreDisplayTypeOptionsAvailable = false;
        }
    }
}
