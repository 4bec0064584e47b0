/*
 * Shows scanned browser history entries as a fixed list and lets a clicked URL be opened. The URL
 * command acts only outside trial mode and only for absolute http or https strings. Any exception
 * thrown while launching is swallowed.
 */
using ED.Shared.Data;
using ED.Shared.ScanItems.Base;
using GalaSoft.MvvmLight.CommandWpf;
using Ninject;
using Ninject.Extensions.Logging;
using ZALNETRO.MVVM.ViewModel;
using System;
using System.Diagnostics;
using System.Windows.Input;

namespace ZALNETRO.DeviceRecovery.ViewModel.ScanResults
{
    public sealed class ScannedBrowserHistoryEntryItemsViewModel : ScanItemsViewModel
    {
        private readonly ILicenseInfoViewModel _licenseInfoViewModel;
        private ICommand _urlClickCommand;

        public ICommand UrlClickCommand => _urlClickCommand ?? (_urlClickCommand = new RelayCommand<string>(url =>
        {
            if (!_licenseInfoViewModel.IsTrialMode && Uri.IsWellFormedUriString(url, UriKind.Absolute)
                && (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase)))
            {
                try
                {

                    // Hands the URL string to Process.Start.
                    Process.Start(url);
                }
                catch { }
            }
        }));

        public ScannedBrowserHistoryEntryItemsViewModel(ILogger logger, string header, ILicenseInfoViewModel licenseInfoViewModel, string subHeader = null, bool isSubfolder = false)
            : base(logger, licenseInfoViewModel, typeof(BrowserHistoryEntry), isSubfolder, header, subHeader, true, true)

        {
            _licenseInfoViewModel = licenseInfoViewModel;
            // The list layout is fixed, and the option to switch it is hidden.
            DisplayType = DisplayTypes.List;
            AreDisplayTypeOptionsAvailable = false;
        }
    }
}
