using System.Configuration;
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using ZALNETRO.DeviceRecovery.ViewModel.Tabs;
using ZALNETRO.MVVM.Messages;
using ZALNETRO.Tracking;
using Ninject.Extensions.Logging;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups.TrustDevice
{
    /// <summary>
    /// Troubleshooting step shown when pairing fails. It is a static help screen with links and a
    /// way back to step 1.
    /// </summary>
    public class Step2ViewModel : TabStepViewModelBase
    {
        private readonly IMixPanelAnalyticsApi _mixPanelAnalyticsApi;

        private ICommand _passcodeIsForgottenCommand;
        private ICommand _openChatCommand;
        private ICommand _emailUsCommand;
        private ICommand _goToPreviousScreen;

        public ICommand PasscodeIsForgottenCommand
        {
            get
            {
                // The URL is read from the DownloadItunesLink app setting on each click, so a
                // config change is picked up without rebuilding the command. A missing key gives a
                // null URL.
                return _passcodeIsForgottenCommand ?? (_passcodeIsForgottenCommand = new RelayCommand(
                           () =>
                           {
                               var url = ConfigurationManager.AppSettings["DownloadItunesLink"];
                               MessengerInstance.Send(new OpenInternetLinkMessage(url));
                           }));
            }
        }

        public ICommand OpenChat
        {
            get
            {
                // Reads the same app setting as the command above.
                return _openChatCommand ?? (_openChatCommand = new RelayCommand(
                           () =>
                           {
                               var url = ConfigurationManager.AppSettings["DownloadItunesLink"];
                               MessengerInstance.Send(new OpenInternetLinkMessage(url));
                           }));
            }
        }

        public ICommand EmailUs
        {
            get
            {
                return _emailUsCommand ?? (_emailUsCommand = new RelayCommand(
                           () =>
                           {
                               var url = ConfigurationManager.AppSettings["DownloadItunesLink"];
                               MessengerInstance.Send(new OpenInternetLinkMessage(url));
                           }));
            }
        }

        /// <summary>
        /// Go to the Step 1
        /// </summary>
        public ICommand GoToPreviousScreen
        {
            get
            {
                return _goToPreviousScreen ?? 
                       (_goToPreviousScreen = new RelayCommand(() => { ParentTab.GoToStepByName("TrustDeviceStep1"); }));
            }
        }

        public Step2ViewModel(ILogger logger, IMixPanelAnalyticsApi trackingService) : base(logger)
        {
            _mixPanelAnalyticsApi = trackingService;

            // This step never completes, shows no progress and does no background work.
            IsStepCompleted = false;
            ShowProgress = false;
            IsProcessing = false;

            Title = GetLocalizedString("TrustDeviceTroubleshootWindowTitle");
        }

        public override int Order
        {
            // Order 2 places this step after Step1 once the tab sorts its steps.
            get { return 2; }
        }

        /// <summary>
        /// Nothing to start here. No polling or subscriptions need undoing on exit.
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
