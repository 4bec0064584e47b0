/*
 * Wraps an ICloudLoginStep2 and gives it this step's parent tab on each entry; Order 2 places it
 * after step 1 when TabViewModel sorts its steps.
 */
using ZALNETRO.DeviceRecovery.ViewModel.Tabs;
using Ninject.Extensions.Logging;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups.iCloudLogin
{
    public class Step2ViewModel : TabStepViewModelBase
    {
        public ICloudLoginStep2 ICloudLoginStep2 { get; }

        public Step2ViewModel(ILogger logger) : base(logger)
        {
            // The title is set once here, while step 1 sets its title on every entry.
            Title = GetLocalizedString("iCloudSignInStep23WindowTitle");
            ICloudLoginStep2 = new ICloudLoginStep2(logger);
        }

        public override void OnStepEntered(object state)
        {
            base.OnStepEntered(state);

            ICloudLoginStep2.ParentTab = ParentTab;
        }

        public override string StepName => "IcloudSignInPopupStep2";
        public override int Order => 2;
    }
}
