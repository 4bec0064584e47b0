/*
 * Settings popup tab that hosts the steps injected under the name "SettingsStep". It sorts them by
 * Order and sets itself as each step's ParentTab, so a step can navigate to its siblings, for
 * example through GoToStepByName. The title is localized at construction and again whenever
 * RefreshTabViewModelTitle is called.
 */
using System.Collections.Generic;
using System.Linq;
using ZALNETRO.DeviceRecovery.ViewModel.Tabs;
using Ninject;
using Ninject.Extensions.Logging;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups.Settings
{
    public sealed class SettingsTabViewModel : TabWithStepsViewModelBase
    {
        private string _tabViewModelTitle;
        private int _order = 1;

        public SettingsTabViewModel(ILogger logger,
            [Named("SettingsStep")] IEnumerable<TabStepViewModelBase> steps) : base(logger)
        {
            // Steps are sorted ascending by Order. Because OrderBy is stable, steps with the same
            // Order keep their injection order.
            Steps.AddRange(steps.OrderBy(step => step.Order));

            Steps.ForEach(step =>
            {
                step.ParentTab = this;
            });

            RefreshTabViewModelTitle();
        }

        /// <summary>
        /// Defaults to 1 and can be changed by setting it.
        /// </summary>
        public override int Order { get => _order; set => _order = value; }

        public override void OnTabEntered()
        {
        }

        /// <summary>
        /// Tab title displayed inside the popup.
        /// </summary>
        public override string TabViewModelTitle
        {
            get => _tabViewModelTitle;
            set
            {
                Set(() => TabViewModelTitle, ref _tabViewModelTitle, value);
            }
        }

        public override void RefreshTabViewModelTitle()
        {
            TabViewModelTitle = GetLocalizedString("SettingsWindowTitle");
        }
    }
}
