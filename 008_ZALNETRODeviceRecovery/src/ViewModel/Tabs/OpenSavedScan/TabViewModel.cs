/*
 * Builds the open-saved-scan tab from two injected step groups: the named saved-scan steps,
 * followed by the export-and-restore steps. Each group is sorted by Order separately, so a restore
 * step never goes before a saved-scan step. Every step is then pointed back at this tab, and the
 * localized title is loaded. The tab's own Order starts at 4 and can be reassigned.
 */
using System.Collections.Generic;
using System.Linq;
using ED.Shared.Utils;
using Ninject;
using Ninject.Extensions.Logging;

namespace ZALNETRO.DeviceRecovery.ViewModel.Tabs.OpenSavedScan
{
    public class TabViewModel : TabWithStepsViewModelBase
    {
        private string _tabViewModelTitle;
        private int _order = 4; 

        public TabViewModel(ILogger logger, 
            [Named("IosSavedScanStep")]IEnumerable<TabStepViewModelBase> steps,
            [Named("ExportAndRestoreStepOpenSavedScan")]IEnumerable<TabStepViewModelBase> stepsExportRestore) : base(logger)
        {
            Steps.AddRange(steps.OrderBy(step => step.Order));
            Steps.AddRange(stepsExportRestore.OrderBy(step => step.Order));
            // Runs after both groups are added, so every step can call back into this tab, as
            // Step1ViewModel does with StepForward.
            Steps.ForEach(step => step.ParentTab = this);
            RefreshTabViewModelTitle();
        }

        public override int Order
        {
            get { return _order; }
            set { _order = value; }
        }

        public override string TabViewModelTitle
        {
            get { return _tabViewModelTitle; }
            set { Set(() => TabViewModelTitle, ref _tabViewModelTitle, value); }
        }

        public override void RefreshTabViewModelTitle()
        {
            TabViewModelTitle = GetLocalizedString("iOSOpenSavedScanTabTitle");
        }
    }
}
