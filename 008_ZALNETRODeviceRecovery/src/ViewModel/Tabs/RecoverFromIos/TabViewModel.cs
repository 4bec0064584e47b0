/*
 * Builds the iOS recovery tab from two injected, named groups of steps, links each step back to
 * the tab, and keeps the tab's localized title.
 */
using System.Collections.Generic;
using System.Linq;
using ED.Shared.Utils;
using Ninject;
using Ninject.Extensions.Logging;

namespace ZALNETRO.DeviceRecovery.ViewModel.Tabs.RecoverFromIos
{
    public class TabViewModel : TabWithStepsViewModelBase
    {
        private string _tabViewModelTitle;
        private int _order = 1;

        public TabViewModel(
            ILogger logger,
            [Named("IosStep")] IEnumerable<TabStepViewModelBase> steps,
            [Named("ExportAndRestoreStepDevice")] IEnumerable<TabStepViewModelBase> stepsExportRestore) : base(logger)
        {
            // Each group is sorted by Order separately. The export-and-restore steps always come
            // after the iOS steps, whatever their Order values.
            Steps.AddRange(steps.OrderBy(step => step.Order));
            Steps.AddRange(stepsExportRestore.OrderBy(step => step.Order));
            // Steps use ParentTab to navigate, for example moving to a step by name or stepping
            // back.
            Steps.ForEach(step => step.ParentTab = this);
            RefreshTabViewModelTitle();
        }

        public override int Order
        {
            get => _order;
            set => _order = value;
        }

        public override void OnTabEntered()
        {
        }

        public override string TabViewModelTitle
        {
            get => _tabViewModelTitle;
            set => Set(() => TabViewModelTitle, ref _tabViewModelTitle, value);
        }

        public override void RefreshTabViewModelTitle()
        {
            // Also called from the constructor, so the title is set before the tab is first shown.
            TabViewModelTitle = GetLocalizedString("iOSDeviceTabTitle");
        }
    }
}
