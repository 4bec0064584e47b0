/*
 * Shows scanned photos through the shared scan-items base and exposes two bindable values: a flag
 * for the switch-to-list-view button and a localized main title. The flag follows each license
 * update and is true for any mode other than Trial. Until the first LicenseUpdated event arrives,
 * the flag stays false. The title is set each time the base calls OnScanItemsEntered.
 */
using ED.Shared.Data;
using ED.Shared.ScanItems.Base;
using ED.Shared.Utils;
using ZALNETRO.DeviceLicenseManagement.Utils;
using ZALNETRO.Enums;
using Ninject.Extensions.Logging;
using ZALNETRO.MVVM.ViewModel;

namespace ZALNETRO.DeviceRecovery.ViewModel.ScanResults
{
    public sealed class ScannedPhotoItemsViewModel: ScanItemsViewModel
    {
        private bool _activateSwitChToListViewButton;
        public bool ActivateSwitChToListViewButton { get { return _activateSwitChToListViewButton; } set { Set(() => ActivateSwitChToListViewButton, ref _activateSwitChToListViewButton, value); } }

        private string _ItemsViewModelMainTitle;
        public string ItemsViewModelMainTitle { get { return _ItemsViewModelMainTitle; } set { Set(() => ItemsViewModelMainTitle, ref _ItemsViewModelMainTitle, value); } }

        public ScannedPhotoItemsViewModel(ILogger logger, string header, ILicenseInfoViewModel licenseInfoViewModel, string subHeader = null, bool isSubfolder = false)
            : base(logger, licenseInfoViewModel, typeof(Photo), isSubfolder, header, subHeader, true, true)
        {
            // Subscribed at construction, so the button flag only changes once the license view
            // model raises an update.
            licenseInfoViewModel.LicenseUpdated += LicenseInfoViewModel_LicenseUpdated;
        }

        private void LicenseInfoViewModel_LicenseUpdated(object sender, LicenseDataEventArgs e)
        {
            ActivateSwitChToListViewButton = e.LicenseData.Mode != ZALNETRO.Infrastructure.Data.LicenseMode.Trial;
        }

        public override void OnScanItemsEntered()
        {
            // Recomputed on every entry instead of once in the constructor.
            ItemsViewModelMainTitle = GetLocalizedString("ScanResultsPhotosAll");
        }
    }
}
