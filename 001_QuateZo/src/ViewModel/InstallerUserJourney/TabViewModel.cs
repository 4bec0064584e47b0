using System.Collections.Generic;
using System.Linq;
using Ninject;
using Ninject.Extensions.Logging;
using ZALNETRO.DeviceRecovery.ViewModel.Tabs;
using ZALNETRO.ER01Installer.Utils;

namespace QuateZo.ViewModel.InstallerUserJourney
{
	public class TabViewModel : TabWithStepsViewModelBase
	{
		public TabViewModel(ILogger logger, InstallSoftware installSoftware, [Named("InstallationUserJourney")] IEnumerable<TabStepViewModelBase> steps) : base(logger)
		{
			// An update installs where the earlier installation is (step 1 sets the path otherwise).
			InstallationInfo = new InstallationViewModel { InstallationPath = installSoftware.GetInstallLocation() };
			// Steps run by Order, not by binding order. Each step gets this tab as ParentTab,
			// which Step2ViewModel casts back.
			Steps.AddRange(steps.OrderBy(step => step.Order));
			Steps.ForEach(step => step.ParentTab = this);
		}

		public InstallationViewModel InstallationInfo { get; }

		public override string TabViewModelTitle { get; set; }

		/// <summary>
		/// There is no title to refresh; TabViewModelTitle keeps whatever was set.
		/// </summary>
		public override void RefreshTabViewModelTitle()
		{
		}
	}
}
