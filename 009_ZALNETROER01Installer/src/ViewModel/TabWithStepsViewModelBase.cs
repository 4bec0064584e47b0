/*
 * Base for tabs that move through an ordered list of steps: subclasses fill Steps, and
 * CurrentStep's setter calls the exit hook of the old step and the entry hook of the new one, so
 * InitSteps, GoToStepByOrder and DeinitSteps change steps only by assigning it.
 */
using System.Collections.Generic;
using ZALNETRO.DeviceRecovery.ViewModel.Tabs;
using ZALNETRO.MVVM.ViewModel;
using Ninject.Extensions.Logging;
using System.Linq;

namespace ZALNETRO.ER01Installer.ViewModel
{
	public abstract class TabWithStepsViewModelBase : TabViewModelBase
	{
		public List<TabStepViewModelBase> Steps { get; } = new List<TabStepViewModelBase>(4);

		public TabWithStepsViewModelBase(ILogger logger) : base(logger)
		{
		}

		private object _stepState;

		private TabStepViewModelBase _currentStep;

		public TabStepViewModelBase CurrentStep
		{
			get { return _currentStep; }
			private set
			{
				var previousStep = _currentStep;

				// The result of Set is not checked, so the exit and entry hooks below run on every
				// assignment, even when the same step is assigned again.
				Set(() => CurrentStep, ref _currentStep, value);

				previousStep?.OnStepExited();
				_currentStep?.OnStepEntered(_stepState);
			}
		}

		public void GoToStepByOrder(int order)
		{
			// An order with no matching step leaves the current step unchanged; if several steps
			// share the order, the first in list order wins.
			if (Steps.Any(x => x.Order == order))
			{
				CurrentStep = Steps.First(x => x.Order == order);
			}
		}

		public void InitSteps()
		{
			// Clearing first forces a full restart: with the first step already current, it gets
			// OnStepExited from this line and then OnStepEntered from the next.
			CurrentStep = null;
			CurrentStep = Steps.FirstOrDefault();
		}

		public void DeinitSteps()
		{
			CurrentStep = null;
		}
	}
}
