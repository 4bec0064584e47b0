/*
 * Hosts an ICloudLoginStep1 built from the same services. On every entry it hands over ParentTab,
 * clears the busy and error flags, and refills the Apple ID from the client's stored login
 * details.
 */
using ZALNETRO.Apple.Icloud;
using ZALNETRO.DeviceRecovery.ViewModel.Tabs;
using ZALNETRO.Tracking;
using MvvmDialogs;
using Ninject.Extensions.Logging;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups.iCloudLogin
{
    public class Step1ViewModel : TabStepViewModelBase
    {
        /// <summary>
        /// Kept only to read LoginDetails on entry; the login object holds its own reference to the
        /// same client.
        /// </summary>
        private readonly IIcloudClient _icloudClient;

        public ICloudLoginStep1 ICloudLoginStep1 { get; }

        public Step1ViewModel(ILogger logger,IMixPanelAnalyticsApi mixPanelAnalyticsApi, IIcloudClient icloudClient,
            IIcloudUserSessionUtils icloudUserSessionUtils, IDialogService dialogService) : base(logger)
        {
            _icloudClient = icloudClient;
            ICloudLoginStep1 = new ICloudLoginStep1(logger,mixPanelAnalyticsApi,icloudClient, icloudUserSessionUtils, dialogService);
        }

        public override void OnStepEntered(object state)
        {
            base.OnStepEntered(state);

            ICloudLoginStep1.ParentTab = ParentTab;
            ICloudLoginStep1.IsLoginEditable = false;
            ICloudLoginStep1.IsLoggingIn = false;
            ICloudLoginStep1.IsDetailsError = false;
            // Null until an attempt has stored credentials; the assignment also clears
            // IsServiceDown through the AppleId setter.
            ICloudLoginStep1.AppleId = _icloudClient.LoginDetails?.AppleId;
            Title = GetLocalizedString("iCloudSignInStep1WindowTitle");
        }

        public override int Order => 1;
        public override string StepName => "IcloudSignInPopupStep1";
    }
}
