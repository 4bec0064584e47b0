/*
 * Hosts the trust-device steps in one tab. Steps injected under the "TrustStep" name are sorted by
 * Order and linked back to this tab. The first of them is selected once loading finishes. The
 * tab's title is the localized troubleshooting window title.
 */
using System.Collections.Generic;
using System.Linq;
using ZALNETRO.DeviceRecovery.Messages;
using ZALNETRO.DeviceRecovery.ViewModel.Tabs;
using ZALNETRO.Enums;
using Ninject;
using Ninject.Extensions.Logging;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups.TrustDevice
{
    public class TabViewModel : TabWithStepsViewModelBase
    {
        private string _tabViewModelTitle;
        private int _order = 1;

        public TabViewModel(ILogger logger, [Named("TrustStep")]IEnumerable<TabStepViewModelBase> steps)
            : base(logger)
        {
            // The steps are ordered first and then linked, so GoToStepByName and GoToFirstStep
            // work on the sorted list.
            Steps.AddRange(steps.OrderBy(step => step.Order));
            Steps.ForEach(step => step.ParentTab = this);

            RefreshTabViewModelTitle();
        }

        public override int Order
        {
            get { return _order; }
            set
            {
                _order = value;
            }
        }

        /// <summary>
        /// Overrides the base with an empty body, so entering the tab does nothing here; step
        /// selection happens in ExecuteOnLoad.
        /// </summary>
        public override void OnTabEntered()
        {
        }

        protected override async System.Threading.Tasks.Task ExecuteOnLoad()
        {
            await base.ExecuteOnLoad();
            // Called only after the base load completes, and GoToFirstStep receives no state.
            DoFirstSteps();
        }

        private void DoFirstSteps()
        {
            GoToFirstStep(null);
        }

        public override string TabViewModelTitle
        {
            get { return _tabViewModelTitle; }
            set
            {
                Set(() => TabViewModelTitle, ref _tabViewModelTitle, value);
            }
        }

        public override void RefreshTabViewModelTitle()
        {
            TabViewModelTitle = GetLocalizedString("TrustDeviceTroubleshootWindowTitle");
        }
    }
}
