/*
 * Builds the iCloud-backup recovery tab from every step bound under the name IcloudBackupStep,
 * ordered by each step's Order. It points every step's ParentTab back to this tab, and the steps
 * pass that reference on to their login children on entry.
 */
using System.Collections.Generic;
using System.Linq;
using Ninject;
using Ninject.Extensions.Logging;

namespace ZALNETRO.DeviceRecovery.ViewModel.Tabs.RecoverFromIcloud
{
    public class TabViewModel : TabWithStepsViewModelBase
    {
        private string _tabViewModelTitle;
        /// <summary>
        /// Defaults to 5; unlike TabViewModelTitle, the setter raises no change notification.
        /// </summary>
        private int _order = 5;

        public TabViewModel(ILogger logger, [Named("IcloudBackupStep")] IEnumerable<TabStepViewModelBase> steps)
            : base(logger)
        {
            Steps.AddRange(steps.OrderBy(step => step.Order));
            Steps.ForEach(step => step.ParentTab = this);

            RefreshTabViewModelTitle();
        }

        public override int Order
        {
            get => _order;
            set => _order = value;
        }

        public override string TabViewModelTitle
        {
            get =>
                _tabViewModelTitle;
            set => Set(() => TabViewModelTitle, ref _tabViewModelTitle, value);
        }

        public override void RefreshTabViewModelTitle()
        {
            TabViewModelTitle = GetLocalizedString("iOSiCloudTabTitle");
        }
    }
}
