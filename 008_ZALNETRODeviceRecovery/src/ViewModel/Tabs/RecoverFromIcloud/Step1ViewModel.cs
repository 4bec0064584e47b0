/*
 * Acts as the hidden first step of the iCloud recovery tab and hosts an ICloudLoginStep1 child
 * built from the injected services. Each time the step is entered it marks itself completed and
 * toggles shell elements through messenger messages. It then puts the login child back into an
 * editable, empty state.
 */
using ZALNETRO.Apple.Icloud;
using ZALNETRO.DeviceRecovery.Messages;
using ZALNETRO.DeviceRecovery.ViewModel.Popups.iCloudLogin;
using ZALNETRO.Tracking;
using MvvmDialogs;
using Ninject.Extensions.Logging;

namespace ZALNETRO.DeviceRecovery.ViewModel.Tabs.RecoverFromIcloud
{
    public class Step1ViewModel : TabStepViewModelBase
    {
        public ICloudLoginStep1 ICloudLoginStep1 { get; }

        public Step1ViewModel(ILogger logger, IMixPanelAnalyticsApi mixPanelAnalyticsApi, IIcloudClient icloudClient, IIcloudUserSessionUtils icloudUserSessionUtils, IDialogService dialogService)
            : base(logger)
        {
            ICloudLoginStep1 = new ICloudLoginStep1(logger, mixPanelAnalyticsApi, icloudClient, icloudUserSessionUtils, dialogService);

            IsStepVisible = false;
        }

        public override void OnStepEntered(object state)
        {
            ResetStepStatus();

            ModifyOrderDynamically();

            // The step is flagged completed on entry itself, before any login takes place, not
            // after a later user action.
            IsStepCompleted = true;

            // Shows the step indicator and hides both bottom bars while this step is on screen.
            MessengerInstance.Send(new ShowHideElementMessage(ShowHideElementMessage.ElementType.Steps, true));
            MessengerInstance.Send(new ShowHideElementMessage(ShowHideElementMessage.ElementType.StartScanBottomBar, false));
            MessengerInstance.Send(new ShowHideElementMessage(ShowHideElementMessage.ElementType.BottomBar, false));

            base.OnStepEntered(state);

            //Icloud login viewModel
            ICloudLoginStep1.ParentTab = ParentTab;
            // This runs after base.OnStepEntered and after ParentTab is handed over. It clears the
            // Apple ID, the busy flag and the error flag, so every re-entry starts a fresh,
            // editable login form.
            ICloudLoginStep1.IsLoginEditable = true;
            ICloudLoginStep1.IsLoggingIn = false;
            ICloudLoginStep1.IsDetailsError = false;
            ICloudLoginStep1.AppleId = string.Empty;
        }

        public override string StepName
        {
            get { return "RecoverFromICloudStep1"; }
        }

        public override string StepTitle
        {
            get
            {
                try
                {
                    // If the localization lookup throws, the title falls back to null instead of
                    // propagating the exception.
                    return GetLocalizedString("InstalledTitle");
                }
                catch
                {
                    return null;
                }
            }
        }
    }
}
