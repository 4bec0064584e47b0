/*
 * Builds the incremental-backup tab from the steps injected under the name "IosStep". The steps
 * are sorted by ascending Order, and each one gets this tab as its ParentTab so it can navigate
 * within it. The title is loaded from the localized "iOSDeviceTabTitle" string. The tab's own
 * Order defaults to 1 but can be reassigned, and entering the tab does nothing.
 */
using System.Linq;
using Ninject;
using Ninject.Extensions.Logging;
using System.Collections.Generic;

namespace ZALNETRO.DeviceRecovery.ViewModel.Tabs.RecoverFromIncrementalBackup
{
    public class TabViewModel : TabWithStepsViewModelBase
    {
        private string _tabViewModelTitle;
        private int _order = 1;

        public TabViewModel(ILogger logger, [Named("IosStep")] IEnumerable<TabStepViewModelBase> steps) : base(logger)
        {
            Steps.AddRange(steps.OrderBy(step => step.Order));
            Steps.ForEach(step => step.ParentTab = this);
            RefreshTabViewModelTitle();
            Tag = "CaseIncrementalBackup";
        }

        public override int Order
        {
            get { return _order; }
            set { _order = value; }
        }

        public override void OnTabEntered() { }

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
            TabViewModelTitle = GetLocalizedString("iOSDeviceTabTitle");
        }

    }
}
