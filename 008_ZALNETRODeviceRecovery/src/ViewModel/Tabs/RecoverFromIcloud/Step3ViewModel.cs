/*
 * Third step of the iCloud recovery tab, hosting an ICloudLoginStep3 child built from the iCloud
 * client, analytics and session services. It stays hidden until first entered. Each entry makes it
 * visible, resets its status, re-checks ordering and earlier steps, hides both bottom bars and
 * re-arms the child for a new confirmation-code attempt.
 */
using ZALNETRO.Apple.Icloud;
using ZALNETRO.DeviceRecovery.Messages;
using ZALNETRO.DeviceRecovery.ViewModel.Popups.iCloudLogin;
using ZALNETRO.Tracking;
using Ninject.Extensions.Logging;

namespace ZALNETRO.DeviceRecovery.ViewModel.Tabs.RecoverFromIcloud
{
    public class Step3ViewModel : TabStepViewModelBase
    {
        public ICloudLoginStep3 ICloudLoginStep3 { get; }

        public Step3ViewModel(ILogger logger, IIcloudClient iCloudClient, IMixPanelAnalyticsApi mixPanelAnalyticsApi, IIcloudUserSessionUtils icloudUserSessionUtils)
            : base(logger)
        {
            ICloudLoginStep3 = new ICloudLoginStep3(logger, iCloudClient, mixPanelAnalyticsApi, icloudUserSessionUtils);

            IsStepVisible = false;
        }

        public override void OnStepEntered(object state)
        {
            // Visibility is switched on only here, so the step stays hidden until the flow first
            // reaches it; nothing in this class hides it again.
            IsStepVisible = true;

            ResetStepStatus();

            ModifyOrderDynamically();

            EnsurePreviousStepsAreCompleted();

            MessengerInstance.Send(new ShowHideElementMessage(ShowHideElementMessage.ElementType.StartScanBottomBar, false));
            MessengerInstance.Send(new ShowHideElementMessage(ShowHideElementMessage.ElementType.BottomBar, false));

            // The attempt counter restarts at 1 and the code error clears on every entry, so a
            // retry never inherits an earlier count.
            ICloudLoginStep3.NbLoginAttempts = 1;
            ICloudLoginStep3.IsConfirmationCodeError = false;
            ICloudLoginStep3.ParentTab = ParentTab;
        }

        public override string StepName
        {
            get { return "RecoverFromICloudStep3"; }
        }

        public override string StepTitle
        {
            get
            {
                try
                {
                    return GetLocalizedString("AllowSignInTitle");
                }
                catch
                {
                    return null;
                }
            }
        }
    }
}
