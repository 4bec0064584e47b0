/*
 * Second, hidden step of the iCloud recovery tab. It owns an ICloudLoginStep2 child and, on entry,
 * refreshes its order, checks the earlier steps, points the child at the parent tab and hides both
 * bottom bars.
 */
using ZALNETRO.DeviceRecovery.Messages;
using ZALNETRO.DeviceRecovery.ViewModel.Popups.iCloudLogin;
using Ninject.Extensions.Logging;

namespace ZALNETRO.DeviceRecovery.ViewModel.Tabs.RecoverFromIcloud
{
    public class Step2ViewModel : TabStepViewModelBase
    {
        public ICloudLoginStep2 ICloudLoginStep2 { get; }

        public Step2ViewModel(ILogger logger)
            : base(logger)
        {
            IsStepVisible = false;

            // Status is reset once here at construction, and OnStepEntered does not reset it
            // again.
            ResetStepStatus();

            ICloudLoginStep2 = new ICloudLoginStep2(logger);
        }

        public override string StepName
        {
            get { return "RecoverFromICloudStep2"; }
        }

        public override string StepTitle
        {
            get
            {
                try
                {
                    return GetLocalizedString("SignInToIcloudTitle");
                }
                catch
                {
                    return null;
                }
            }
        }

        public override void OnStepEntered(object state)
        {
            ModifyOrderDynamically();

            EnsurePreviousStepsAreCompleted();

            // The child gets ParentTab only on entry because the tab assigns ParentTab to its
            // steps after they have been constructed.
            ICloudLoginStep2.ParentTab = ParentTab;

            MessengerInstance.Send(new ShowHideElementMessage(ShowHideElementMessage.ElementType.StartScanBottomBar, false));
            MessengerInstance.Send(new ShowHideElementMessage(ShowHideElementMessage.ElementType.BottomBar, false));
        }
    }
}
