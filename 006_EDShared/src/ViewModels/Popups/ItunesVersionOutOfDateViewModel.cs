/*
 * Backs a modal popup shown when the installed Apple drivers are out of date, and offers two
 * choices. Download finds the download link for the running architecture in the iTunes
 * configuration, asks the messenger to open it and records the choice with the analytics API.
 * Ignore only records that the user declined. Both commands get their services from the service
 * locator each time they run. Each then sets DialogResult, true for Download and false for Ignore,
 * and the dialog host reads that result through the explicit IModalDialogViewModel member.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using ZALNETRO.MVVM.Messages;
using ZALNETRO.MVVM.ViewModel;
using ZALNETRO.Tracking;
using ZALNETRO.Utils;
using ZALNETRO.XMLConfigurator.iTunes;
using MvvmDialogs;
using Ninject.Extensions.Logging;

namespace ED.Shared.ViewModels.Popups
{
    public sealed class ItunesVersionOutOfDateViewModel : CommonDialogViewModel, IModalDialogViewModel, INotifyPropertyChanged
    {

        /// <summary>
        /// Both command fields are filled lazily the first time their property is read, so bindings
        /// always share one RelayCommand instance per command.
        /// </summary>
        private ICommand _downloadCommand;
        private ICommand _ignoreCommand;

        /// <summary>
        /// RelayCommand takes an Action, so this async lambda runs fire-and-forget. The surrounding
        /// catch keeps exceptions from escaping it, and DialogResult is only set after the
        /// analytics await has finished or failed.
        /// </summary>
        public ICommand DownloadCommand => _downloadCommand ?? (_downloadCommand = new RelayCommand(async () =>
                                               {

                                                   try
                                                   {

                                                       // Get correct arch
                                                       var itunesConfigFileProvider =
                                                           CommonServiceLocator.ServiceLocator.Current
                                                                               .GetInstance<IItunesConfigurationProvider>();

                                                       // The analytics service is resolved here, before the
                                                       // link lookup, so a failure to resolve it skips the
                                                       // link message entirely.
                                                       var analyticsApi = CommonServiceLocator.ServiceLocator.Current
                                                                               .GetInstance<
                                                                                   IMixPanelAnalyticsApi>();

                                                       // Get correct download url
                                                       string arch;
                                                       // Any value of SysUtil.ProgramBits other than x64
                                                       // falls back to the "x86" key.
                                                       if (SysUtil.ProgramBits ==
                                                           SysUtil.SoftwareArchitecture.x64)
                                                       {
                                                           arch = "x64";
                                                       }
                                                       else
                                                       {
                                                           arch = "x86";
                                                       }

                                                       // Takes the first configured link whose Key equals
                                                       // the arch string, and gives null rather than
                                                       // throwing when none matches. A null anywhere in the
                                                       // ITunesConfiguration.Fullversion.Links chain throws
                                                       // instead, which lands in the catch and skips the
                                                       // analytics call.
                                                       var link =
                                                           itunesConfigFileProvider.ITunesConfiguration.Fullversion.Links
                                                                                   .Link.FirstOrDefault(x=>x.Key == arch);


                                                       // When there is no matching link or its text is
                                                       // empty, no link is opened, but the choice is still
                                                       // published and the popup still closes.
                                                       if (link != null && !string.IsNullOrEmpty(link.Text))
                                                       {
                                                           // Opening the URL is left to whatever handles
                                                           // OpenInternetLinkMessage on the messenger; this
                                                           // view model does not start a browser itself.
                                                           MessengerInstance.Send(
                                                               new OpenInternetLinkMessage(link.Text));
                                                       }

                                                       // Reports true for Download. The Ignore command
                                                       // reports false for the same action.
                                                       await analyticsApi.PublishAppleDriversOutdatedUserAction(true);
                                                                           

                                                   }
                                                   catch (Exception x)
                                                   {
                                                        // A failure in resolving services, looking up the
                                                        // link, messaging or publishing is logged and
                                                        // swallowed here, so the popup still closes below.
                                                        _logger.ErrorException(
                                                        $"Error occured when trying to resolve iTunes downloads link for {SysUtil.ProgramBits} arch", x);
                                                    }

                                                   // Set outside the try, so Download always closes the
                                                   // popup with a true result.
                                                   DialogResult = true;

                                               }));

        public ICommand IgnoreCommand => _ignoreCommand ?? (_ignoreCommand = new RelayCommand(async () =>
                                                                           {
                                                                               try
                                                                               {
                                                                                   var analyticsApi =
                                                                                       CommonServiceLocator.ServiceLocator
                                                                                           .Current
                                                                                           .GetInstance<IMixPanelAnalyticsApi
                                                                                           >();

                                                                                   // Ignore looks up no link and only reports the
                                                                                   // refusal.
                                                                                   await analyticsApi
                                                                                       .PublishAppleDriversOutdatedUserAction(false);
                                                                               }
                                                                               catch (Exception x)
                                                                               {
                                                                                   _logger.ErrorException(
                                                                                       $"Error occured when trying to resolve iTunes downloads link for {SysUtil.ProgramBits} arch", x);
                                                                               }

                                                                               // Outside the try, so Ignore closes the popup even
                                                                               // when publishing fails.
                                                                               DialogResult = false;
                                                                           }));

        public ItunesVersionOutOfDateViewModel(ILogger logger) : base(logger)
        {
        }

        /// <summary>
        /// Explicit interface member through which MvvmDialogs reads the result set by either
        /// command.
        /// </summary>
        bool? IModalDialogViewModel.DialogResult => base.DialogResult;
    }
}
