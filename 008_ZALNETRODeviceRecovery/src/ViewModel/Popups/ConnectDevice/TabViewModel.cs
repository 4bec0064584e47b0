/*
 * Hosts the connect-device steps in one tab. Ninject injects every step bound under the
 * "ConnectStep" name, and the constructor sorts them by Order and links each one back to this tab.
 * When loading finishes, the tab selects its first step. The title refresh does nothing, so the
 * title stays as assigned through its setter. A cached command lets the view step backward.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using ZALNETRO.DeviceRecovery.Messages;
using ZALNETRO.DeviceRecovery.ViewModel.Popups.TrustDevice;
using ZALNETRO.DeviceRecovery.ViewModel.Tabs;
using ZALNETRO.Enums;
using Ninject;
using Ninject.Extensions.Logging;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups.ConnectDevice
{
    public class TabViewModel : TabWithStepsViewModelBase
    {
        private string _tabViewModelTitle;
        private int _order = 1;
        private ICommand _stepBackCommand;

        public override string TabViewModelTitle
        {
            get { return _tabViewModelTitle; }
            set
            {
                Set(() => TabViewModelTitle, ref _tabViewModelTitle, value);
            }
        }

        public override int Order
        {
            get { return _order; }
            set
            {
                _order = value;
            }
        }

        public TabViewModel(ILogger logger, [Named("ConnectStep")]IEnumerable<TabStepViewModelBase> steps)
            : base(logger)
        {
            // Sorting happens before linking, so navigation follows Order rather than injection
            // order. Steps with equal Order keep their injected sequence, because OrderBy is
            // stable.
            Steps.AddRange(steps.OrderBy(step => step.Order));
            Steps.ForEach(step => step.ParentTab = this);

            RefreshTabViewModelTitle();
        }

        protected override async Task ExecuteOnLoad()
        {
            await base.ExecuteOnLoad();

            // Runs only after the base load completes, so the first step is chosen once loading is
            // done, and no state is passed to it.
            DoFirstSteps();
        }

        private void DoFirstSteps()
        {
            GoToFirstStep(null);
        }

        public ICommand StepBackCommand
        {
            get
            {
                return _stepBackCommand ?? (_stepBackCommand = new RelayCommand(() =>
                {
                    StepBack();
                }));
            }
        }

        /// <summary>
        /// Leaves TabViewModelTitle untouched, so the constructor's call sets nothing and the title
        /// stays null until the setter is used.
        /// </summary>
        public override void RefreshTabViewModelTitle()
        {
        }
    }
}
