/*
 * Troubleshooting step for trusting a device. Three commands open help for a forgotten passcode,
 * live chat and email. Each looks up the matching support link in the injected configuration and
 * asks the messenger to open it. A fourth command returns to the first trust step by name.
 * Entering the step does nothing, and the constructor clears the step's completed, progress and
 * processing flags.
 */
using System.Linq;
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using ZALNETRO.DeviceRecovery.ViewModel.Tabs;
using ZALNETRO.MVVM.Messages;
using ZALNETRO.Tracking;
using ZALNETRO.XMLConfigurator.Models;
using Ninject.Extensions.Logging;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups.TrustDevice
{
    public class Step2ViewModel : TabStepViewModelBase
    {
        private readonly IMixPanelAnalyticsApi _mixPanelAnalyticsApi;
        private readonly ConfigurationViewModel _configurationViewModel;

        private ICommand _passcodeIsForgottenCommand;
        private ICommand _openChatCommand;
        private ICommand _emailUsCommand;
        private ICommand _goToPreviousScreen;

        public ICommand PasscodeIsForgottenCommand
        {
            get
            {
                // Each help link is read from the remote configuration's support links on click.
                return _passcodeIsForgottenCommand ?? (_passcodeIsForgottenCommand = new RelayCommand(
                           () => OpenSupportLink(SupportLinkType.IosSupport)));
            }
        }

        public ICommand OpenChat
        {
            get
            {
                return _openChatCommand ?? (_openChatCommand = new RelayCommand(
                           () => OpenSupportLink(SupportLinkType.LiveChat)));
            }
        }

        public ICommand EmailUs
        {
            get
            {
                return _emailUsCommand ?? (_emailUsCommand = new RelayCommand(
                           () => OpenSupportLink(SupportLinkType.MailTo)));
            }
        }

        /// <summary>
        /// Go to the Step 1
        /// </summary>
        public ICommand GoToPreviousScreen
        {
            get
            {
                // Navigates by step name, so it does not depend on either step's Order value.
                return _goToPreviousScreen ?? 
                       (_goToPreviousScreen = new RelayCommand(() => { ParentTab.GoToStepByName("TrustDeviceStep1"); }));
            }
        }

        private void OpenSupportLink(SupportLinkType type)
        {
            // Takes the first configured link of the requested type. If none exists, or its link
            // is null or empty, the click sends nothing.
            var url = _configurationViewModel.SupportLinks.FirstOrDefault(l => l.Type == type)?.Link;
            if (!string.IsNullOrEmpty(url))
            {
                MessengerInstance.Send(new OpenInternetLinkMessage(url));
            }
        }

        public Step2ViewModel(ILogger logger, IMixPanelAnalyticsApi trackingService, ConfigurationViewModel configurationViewModel) : base(logger)
        {
            _mixPanelAnalyticsApi = trackingService;
            _configurationViewModel = configurationViewModel;

            // Marks the step as neither completed nor busy, so no progress indicator shows.
            IsStepCompleted = false;
            ShowProgress = false;
            IsProcessing = false;

            Title = GetLocalizedString("TrustDeviceTroubleshootWindowTitle");
        }

        public override int Order
        {
            get { return 2; }
        }

        /// <summary>
        /// Does no work on entry; the step only responds to its commands.
        /// </summary>
        public override async void OnStepEntered(object state)
        {
        }

        public override string StepName
        {
            get { return "TrustDeviceStep2"; }
        }
    }
}
