/*
 * Hosts the export-and-restore steps in one tab. Every step injected under the
 * "ExportAndRestoreStep" name is sorted by Order and linked back to this tab. The tab's title is
 * then filled with the localized "ExportAndRestoreTitle" text. Unlike the connect and trust tabs,
 * it does not override loading to select a first step.
 */
using System.Collections.Generic;
using System.Linq;
using ZALNETRO.DeviceRecovery.Messages;
using ZALNETRO.DeviceRecovery.ViewModel.Popups.ConnectDevice;
using ZALNETRO.DeviceRecovery.ViewModel.Tabs;
using ZALNETRO.Enums;
using Ninject;
using Ninject.Extensions.Logging;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups.ExportAndRestore
{
    public class TabViewModel : TabWithStepsViewModelBase
    {
        private string _tabViewModelTitle;
        private int _order = 1;

        public TabViewModel(ILogger logger, [Named("ExportAndRestoreStep")]IEnumerable<TabStepViewModelBase> steps)
            : base(logger)
        {
            // The steps are ordered first and then given this tab as ParentTab, so their
            // navigation calls act on this tab's sorted list.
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
            // Goes through the setter, so views bound to the title receive a change notification.
            TabViewModelTitle = GetLocalizedString("ExportAndRestoreTitle");
        }
    }
}
