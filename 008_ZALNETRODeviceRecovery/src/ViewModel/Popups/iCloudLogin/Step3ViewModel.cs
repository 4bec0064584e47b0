/*
 * Wraps an ICloudLoginStep3 built with the iCloud client, analytics and session services. On each
 * entry it resets the attempt counter and the code-error flag and passes in the parent tab. Order
 * 3 places it after steps 1 and 2 in TabViewModel's sorted list.
 */
using ZALNETRO.Apple.Icloud;
using ZALNETRO.DeviceRecovery.ViewModel.Tabs;
using ZALNETRO.Tracking;
using Ninject;
using Ninject.Extensions.Logging;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups.iCloudLogin
{
    public class Step3ViewModel : TabStepViewModelBase
    {
        public ICloudLoginStep3 ICloudLoginStep3 { get; }

        public Step3ViewModel(ILogger logger, IIcloudClient iCloudClient, IMixPanelAnalyticsApi mixPanelAnalyticsApi, IIcloudUserSessionUtils icloudUserSessionUtils)
            : base(logger)
        {
            ICloudLoginStep3 = new ICloudLoginStep3(logger, iCloudClient, mixPanelAnalyticsApi, icloudUserSessionUtils);
            // Uses the same title key as step 2.
            Title = GetLocalizedString("iCloudSignInStep23WindowTitle");
        }

        public override void OnStepEntered(object state)
        {
            // Each entry restarts the failed-attempt count and clears any code error left from a
            // previous visit.
            ICloudLoginStep3.NbLoginAttempts = 0;
            ICloudLoginStep3.IsConfirmationCodeError = false;
            // TabViewModel's constructor has already set ParentTab by the time any step is
            // entered.
            ICloudLoginStep3.ParentTab = ParentTab;
        }

        public override string StepName => "IcloudSignInPopupStep3";
        public override int Order => 3;
    }
}
