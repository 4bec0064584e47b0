/*
 * Keeps a tab's ordered list of step view models and which step is current. Every navigation
 * method picks a target step and assigns it through the CurrentStep setter. That setter ignores a
 * step of the same runtime type as the current one; otherwise it calls OnStepExited on the old
 * step and OnStepEntered on the new one. The new step receives the state stored most recently.
 * Moving forward from the final step sends messages instead.
 */
using System.Collections.Generic;
using System.Linq;
using ZALNETRO.DeviceRecovery.Messages;
using ZALNETRO.MVVM.ViewModel;
using Ninject.Extensions.Logging;

namespace ZALNETRO.DeviceRecovery.ViewModel.Tabs
{
	public abstract class TabWithStepsViewModelBase : TabViewModelBase
	{
		public abstract string TabViewModelTitle { get; set; }

		private object _stepState;

		public bool KeepPreviousStepPageTitlesLinks { get; set; } = true;

		public List<TabStepViewModelBase> Steps { get; } = new List<TabStepViewModelBase>(4);

		private TabStepViewModelBase _currentStep;

		public TabWithStepsViewModelBase(ILogger logger) : base(logger)
		{

		}

		public abstract void RefreshTabViewModelTitle();

		public object Tag { get; set; }

		public TabStepViewModelBase CurrentStep
		{
			get => _currentStep;
			private set
			{
				var currentStep = _currentStep;
				// Steps are compared by runtime type, not by reference, so another instance of the
				// current step's class is ignored, and null-to-null returns early.
				if (value?.GetType() == currentStep?.GetType())
					return;
				Set(() => CurrentStep, ref _currentStep, value);
				currentStep?.OnStepExited();
				// StepBack and StepForward store the state only when a target exists, and the
				// first/last/init methods always store it; name- and order-based jumps reuse
				// whatever was stored before.
				_currentStep?.OnStepEntered(_stepState);
			}
		}

		/// <summary>
		/// Goes to previous step (to go backwards)
		/// </summary>
		/// <param name="state"></param>
		public void StepBack(object state = null)
		{
			// With Steps [A,B,C] and current C, the reversed list C,B,A skips to C, then one more,
			// giving B; at the first step, or with an unlisted current step, this yields null and
			// nothing changes.
			var step = Steps.AsEnumerable().Reverse().SkipWhile(step2 => step2 != CurrentStep).Skip(1).FirstOrDefault();
			if (step != null)
			{
				_stepState = state;
				CurrentStep = step;
			}
		}

		/// <summary>
		/// Moves to next step
		/// </summary>
		/// <param name="state"></param>
		public void StepForward(object state = null)
		{
			// With current C as the final step, the sequence is empty after Skip(1), so the else
			// branch runs.
			var step = Steps.AsEnumerable().SkipWhile(step2 => step2 != CurrentStep).Skip(1).FirstOrDefault();
			if (step != null)
			{
				_stepState = state;
				CurrentStep = step;
			}
			else
			{
				MessengerInstance.Send(new ShowHideElementMessage(ShowHideElementMessage.ElementType.Steps, false));
				MessengerInstance.Send(new ShowHideElementMessage(ShowHideElementMessage.ElementType.ScanElements, true));
			}
		}

		/// <summary>
		/// Redirect to step with given name
		/// </summary>
		/// <param name="stepName"></param>
		public void GoToStepByName(string stepName)
		{
			// If several steps share a name, the first in list order is chosen.
			if (Steps.Any(x => x.StepName == stepName))
			{
				CurrentStep = Steps.First(x => x.StepName == stepName);
			}
		}
		
		/// <summary>
		/// Redirect to step with given order
		/// </summary>
		/// <param name="order"></param>
		public void GoToStepByOrder(int order)
		{
			if (Steps.Any(x => x.Order == order))
			{
				CurrentStep = Steps.First(x => x.Order == order);
			}
		}

		public void GoToLastStep(object state = null)
		{
			_stepState = state;
			// Throws if Steps is empty.
			CurrentStep = Steps.Last();
		}

		public void GoToFirstStep(object state = null)
		{
			_stepState = state;
			CurrentStep = Steps.First();
		}

		public void InitSteps()
		{
			// Clearing first forces the exit and entry calls even when the first step is already
			// current, since reassigning it directly would return early.
			CurrentStep = null;
			CurrentStep = Steps.FirstOrDefault();
		}

		public void DeinitSteps()
		{
			CurrentStep = null;
		}
	}
}
