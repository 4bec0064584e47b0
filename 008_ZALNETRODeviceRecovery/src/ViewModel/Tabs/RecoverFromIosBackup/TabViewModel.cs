/*
 * Builds the iOS backup tab from two injected step groups. Each group is sorted by Order on its
 * own and then appended, so the export and restore steps always follow the backup steps. For
 * example, backup Orders 1, 2 and export Orders 1, 2 give the sequence 1, 2, 1, 2. Every step gets
 * this tab as its ParentTab, and the title comes from the localized "iOSBackupTabTitle" string.
 */
using Ninject;
using Ninject.Extensions.Logging;
using System.Collections.Generic;
using System.Linq;

namespace ZALNETRO.DeviceRecovery.ViewModel.Tabs.RecoverFromIosBackup
{
    public class TabViewModel : TabWithStepsViewModelBase
    {
        private string _tabViewModelTitle;
        private int _order = 2;

        public TabViewModel(ILogger logger,
            [Named("IosBackupStep")] IEnumerable<TabStepViewModelBase> steps,
            [Named("ExportAndRestoreStepiTunesBackup")] IEnumerable<TabStepViewModelBase> stepsExportRestore
            ) : base(logger)
        {
            Steps.AddRange(steps.OrderBy(step => step.Order));
            Steps.AddRange(stepsExportRestore.OrderBy(step => step.Order));
            Steps.ForEach(step => step.ParentTab = this);
            RefreshTabViewModelTitle();
        }

        public override int Order { get { return _order; } set { _order = value; } }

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
            TabViewModelTitle = GetLocalizedString("iOSBackupTabTitle");
        }

    }
}
