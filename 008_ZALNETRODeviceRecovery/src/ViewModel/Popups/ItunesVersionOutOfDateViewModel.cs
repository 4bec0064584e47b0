/*
 * Asks the user to update an outdated iTunes install. DownloadCommand resolves the iTunes
 * configuration and the analytics API through the service locator. It picks the full-version
 * download link for the process bitness, has the messenger open it, publishes the download choice
 * and sets DialogResult to true. IgnoreCommand only publishes the ignore choice and sets
 * DialogResult to false.
 */
using GalaSoft.MvvmLight.CommandWpf;
using ZALNETRO.MVVM.ViewModel;
using ZALNETRO.Tracking;
using ZALNETRO.Utils;
using ZALNETRO.XMLConfigurator.iTunes;
using MvvmDialogs;
using Ninject.Extensions.Logging;
using System;
using System.Linq;
using System.Windows.Input;
using CommonServiceLocator;
using ZALNETRO.MVVM.Messages;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups
{
    public sealed class ItunesVersionOutOfDateViewModel : CommonDialogViewModel, IModalDialogViewModel
    {
        private ICommand _downloadCommand;
        private ICommand _ignoreCommand;

        public ItunesVersionOutOfDateViewModel(ILogger logger) : base(logger)
        {
        }

        public ICommand DownloadCommand
        {
            get
            {
                // An async lambda passed as an Action runs as async void, so the try/catch is what
                // keeps its exceptions from escaping the handler.
                return _downloadCommand ?? (_downloadCommand = new RelayCommand(async () =>
                {
                    try
                    {
                        var iTunesConfiguration = ServiceLocator.Current.GetInstance<IItunesConfigurationProvider>();
                        var mixPanelApi = ServiceLocator.Current.GetInstance<IMixPanelAnalyticsApi>();
                        // Example: a 64-bit process looks for the link keyed "x64", and any other
                        // bitness looks for "x86".
                        string arch = SysUtil.ProgramBits == SysUtil.SoftwareArchitecture.x64 ? "x64" : "x86";

                        // FirstOrDefault yields null when no link has that key. A null link or
                        // empty text skips opening a link, but the analytics call below still
                        // runs.
                        var itunesDownloadLink = iTunesConfiguration.ITunesConfiguration.Fullversion.Links.Link.FirstOrDefault(x => x.Key == arch);
                        if (itunesDownloadLink != null && !string.IsNullOrEmpty(itunesDownloadLink.Text))
                        {
                            MessengerInstance.Send(new OpenInternetLinkMessage(itunesDownloadLink.Text));
                        }

                        await mixPanelApi.PublishAppleDriversOutdatedUserAction(true);
                    }
                    catch (Exception e)
                    {
                        _logger.ErrorException($"Error occured when trying to resolve iTunes downloads link for {SysUtil.ProgramBits} arch", e);
                    }
                    // Placed after the catch, so a failed lookup or publish still sets the result
                    // to true.
                    DialogResult = true;

                }));
            }
        }

        public ICommand IgnoreCommand
        {
            get
            {
                return _ignoreCommand ?? (_ignoreCommand = new RelayCommand(async () =>
                {
                    try
                    {
                        var mixPanelApi = ServiceLocator.Current.GetInstance<IMixPanelAnalyticsApi>();
                        await mixPanelApi.PublishAppleDriversOutdatedUserAction(false);
                    }
                    catch (Exception e)
                    {
                        _logger.ErrorException($"Error occured when trying to resolve iTunes downloads link for {SysUtil.ProgramBits} arch", e);
                    }
                    // After the catch, so Ignore closes the popup even when publishing fails.
                    DialogResult = false;
                }));
            }
        }

        bool? IModalDialogViewModel.DialogResult
        {
            get
            {
                return DialogResult;
            }
        }
    }
}
