/*
 * Uninstall tab holding the steps Ninject binds under the name "UnInstallationUserJourney", sorted
 * ascending by Order so InitSteps starts at the lowest-order step; each step gets this tab as its
 * ParentTab.
 */
using ZALNETRO.DeviceRecovery.ViewModel.Tabs;
using Ninject;
using Ninject.Extensions.Logging;
using System.Collections.Generic;
using System.Linq;

namespace ZALNETRO.ER01Installer.ViewModel.UninstallerUserJourney
{
	public class TabViewModel : TabWithStepsViewModelBase
	{
		private int _order = 1;

		public TabViewModel(ILogger logger, [Named("UnInstallationUserJourney")] IEnumerable<TabStepViewModelBase> steps) : base(logger)
		{
			// OrderBy is stable, so steps sharing an Order keep their injected sequence.
			Steps.AddRange(steps.OrderBy(step => step.Order));
			Steps.ForEach(step => step.ParentTab = this);
		}

		public override string TabViewModelTitle { get; set; }

		public override void RefreshTabViewModelTitle()
		{
		}

		public override int Order
		{
			get { return _order; }
			set { _order = value; }
		}
	}
}
