/*
 * Video list view model that starts the selected recording from its path and, when starting it
 * raises a Win32Exception, opens Explorer with the file highlighted instead. It also listens for
 * license updates to decide whether the switch-to-list-view button is enabled.
 */
using ED.Shared.Data;
using ED.Shared.ScanItems.Base;
using ZALNETRO.DeviceLicenseManagement.Utils;
using ZALNETRO.MVVM.Infrastructure;
using ZALNETRO.MVVM.ViewModel;
using GalaSoft.MvvmLight.CommandWpf;
using Ninject.Extensions.Logging;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Input;

namespace ZALNETRO.DeviceRecovery.ViewModel.ScanResults
{
    /// <summary>
    /// Lists recovered videos. The switch-to-list-view button is enabled only while the current
    /// license is not in Trial mode.
    /// </summary>
    public sealed class ScannedVideoItemsViewModel : ScanItemsViewModel
    {
        #region Private members
        private ICommand _openVideoCommand;
        /// <summary>
        /// False until the first LicenseUpdated event arrives, because the constructor does not
        /// read the current license.
        /// </summary>
        private bool _activateSwitChToListViewButton;
        #endregion

        #region View binding properties

        public bool ActivateSwitChToListViewButton
        {
            get { return _activateSwitChToListViewButton; }
            set { Set(() => ActivateSwitChToListViewButton, ref _activateSwitChToListViewButton, value); }
        }

        public ICommand OpenVideoCommand
        {
            get
            {
                return _openVideoCommand ?? (_openVideoCommand = new RelayCommand(() =>
                {
                    // Requires SelectedItem to be set and its Data.Item to be a Video; the path is
                    // taken from that object.
                    var filePath = ((Video)base.SelectedItem.Data.Item).Path;
                    if (string.IsNullOrEmpty(filePath))
                        return;

                    try
                    {
                        // Hands the path straight to Process.Start; a Win32Exception from this
                        // call leads to the Explorer fallback below.
                        Process.Start(filePath);
                    }
                    catch (Win32Exception e)
                    {
                        _logger.ErrorException("Not able to open video file.", e);
                        // Explorer's /select switch opens the containing folder with the file
                        // highlighted; the path is quoted so spaces do not split the argument.
                        // Exceptions other than Win32Exception are not caught here.
                        Process.Start(new ProcessStartInfo
                        {
                            FileName = "explorer.exe",
                            Arguments = string.Format("/select,\"{0}\"", filePath)
                        });
                    }
                }));
            }
        }
        #endregion

        /// <summary>
        /// Scanned video items ViewModel
        /// </summary>
        /// <param name="logger"></param>
        /// <param name="header"></param>
        /// <param name="licenseInfoViewModel"></param>
        /// <param name="subHeader"></param>
        /// <param name="isSubfolder"></param>
        public ScannedVideoItemsViewModel(ILogger logger, string header, ILicenseInfoViewModel licenseInfoViewModel, string subHeader = null, bool isSubfolder = false)
            : base(logger, licenseInfoViewModel, typeof(Video), isSubfolder, header, subHeader, true, true)
        {
            // Subscribes so the button state follows later license changes.
            licenseInfoViewModel.LicenseUpdated += LicenseInfoViewModel_LicenseUpdated;
        }

        private void LicenseInfoViewModel_LicenseUpdated(object sender, LicenseDataEventArgs e)
        {
            // Recomputed on every update, so moving into Trial disables the button again.
            ActivateSwitChToListViewButton = e.LicenseData.Mode != ZALNETRO.Infrastructure.Data.LicenseMode.Trial;
        }
    }
}
