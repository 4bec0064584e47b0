/*
 * Hosts the iCloud sign-in steps: the constructor takes every step bound under the name
 * iCloudLoginStep, sorts them by Order and makes itself their ParentTab, which the step view
 * models copy into their login objects on entry. Each load returns to the first step once the base
 * load work is done. The title comes from a localisation key and is refreshed when the language
 * changes.
 */
using ZALNETRO.DeviceRecovery.ViewModel.Tabs;
using Ninject;
using Ninject.Extensions.Logging;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups.iCloudLogin
{
    /// <summary>
    /// Tab view model hosting the iCloud sign-in steps
    /// </summary>
    public sealed class TabViewModel : TabWithStepsViewModelBase
    {
        private string _tabViewModelTitle;

        #region Implementation of TabWithStepsViewModelBase : public TabViewModel(...)

        /// <summary>
        /// Backs Order; it starts at 1 and can be changed from outside.
        /// </summary>
        private int _order = 1;

        public TabViewModel(ILogger logger, [Named("iCloudLoginStep")] IEnumerable<TabStepViewModelBase> steps) : base(logger)
        {
            KeepPreviousStepPageTitlesLinks = false;
            // Sorting here puts step 1 first regardless of the order in which the bound steps
            // arrive.
            Steps.AddRange(steps.OrderBy(step => step.Order));
            Steps.ForEach(step => step.ParentTab = this);

            RefreshTabViewModelTitle();
        }

        #endregion
        #region Overrides of TabWithStepsViewModelBase

        public override int Order
        {
            get { return _order; }
            set { _order = value; }
        }

        /// <summary>
        /// Set to redefine behaviors when tab is entered.
        /// </summary>
        public override void OnTabEntered()
        {
        }

        protected override async Task ExecuteOnLoad()
        {
            await base.ExecuteOnLoad();
            // Runs after base.ExecuteOnLoad completes, so every load starts again from the
            // lowest-Order step.
            DoFirstSteps();
        }

        /// <summary>
        /// First action when tab is loaded.
        /// </summary>
        private void DoFirstSteps()
        {
            GoToFirstStep();
        }

        public override string TabViewModelTitle
        {
            get { return _tabViewModelTitle; }
            set { Set(() => TabViewModelTitle, ref _tabViewModelTitle, value); }
        }

        /// <summary>
        /// Called when current language is changed.
        /// </summary>
        public sealed override void RefreshTabViewModelTitle()
        {
            TabViewModelTitle = GetLocalizedString("SignInToIcloudTitle");
        }

        #endregion
    }
}
