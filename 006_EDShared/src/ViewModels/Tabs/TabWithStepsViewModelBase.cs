/*
 * Base for tabs that walk through an ordered list of step view models, keeping track of the
 * current step. It moves forward, back, by name, by order or to either end. Every move goes
 * through the CurrentStep setter, which calls OnStepExited on the old step and then OnStepEntered
 * on the new one, passing the state stored last. InitSteps and DeinitSteps bracket the tab's
 * lifetime.
 */
using System.Collections.Generic;
using System.Linq;
using ZALNETRO.MVVM.ViewModel;
using ZALNETRO.Tracking;
using Ninject.Extensions.Logging;

namespace ED.Shared.ViewModels.Tabs
{
    public abstract class TabWithStepsViewModelBase : TabViewModelBase
    {
        /// <summary>
        /// This value is kept after each move. GoToStepByName and GoToStepByOrder never set it, so
        /// they pass the entered step whatever state was stored last.
        /// </summary>
        private object _stepState;
        private TabStepViewModelBase _currentStep;

        public bool KeepPreviousStepPageTitlesLinks { get; set; } = true;

        public abstract string TabViewModelTitle { get; set; }

        public abstract void RefreshTabViewModelTitle();

        public List<TabStepViewModelBase> Steps { get; } = new List<TabStepViewModelBase>(4);

        public TabWithStepsViewModelBase(ILogger logger) : base(logger)
        {
            
        }

        public object Tag { get; set; }

        public TabStepViewModelBase CurrentStep
        {
            get => _currentStep;
            set
            {
                var tmpPreviousStep = _currentStep;

                // Switching to another instance of the same type is ignored, with no notification
                // and no enter or exit calls. A null value always passes.
                if (value != null && tmpPreviousStep?.GetType() == value.GetType())
                {
                    return;
                }
                // Assigned before the callbacks run, so both OnStepExited and OnStepEntered see
                // the new CurrentStep.
                Set(() => CurrentStep, ref _currentStep, value);
                tmpPreviousStep?.OnStepExited();
                _currentStep?.OnStepEntered(_stepState);
            }
        }

        public void StepBack(object state = null)
        {
            // Reverses the list and skips past the current step. With A, B, C and B current, the
            // result is A. At the first step, or when CurrentStep is null or not in the list,
            // nothing changes.
            var nextStep = Steps.AsEnumerable()
                                .Reverse()
                                .SkipWhile(step => step != CurrentStep)
                                .Skip(1)
                                .FirstOrDefault();
            if (nextStep != null)
            {
                _stepState = state;
                CurrentStep = nextStep;
            }
        }

        public void StepForward(object state = null)
        {
            var nextStep = Steps.SkipWhile(step => step != CurrentStep)
                                .Skip(1)
                                .FirstOrDefault();
            if (nextStep != null)
            {
                _stepState = state;
                CurrentStep = nextStep;
            }
        }

        public void GoToStepByName(string stepName)
        {

            if (Steps.Any(x => x.StepName == stepName))
            {
                CurrentStep = Steps.First(x => x.StepName == stepName);
            }
        }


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
            // Steps must not be empty, because Last and First throw on an empty list.
            CurrentStep = Steps.Last();
        }

        public void GoToFirstStep(object state = null)
        {
            _stepState = state;
            CurrentStep = Steps.First();
        }

        #region Init/deinit methods

        /// <summary>
        /// Call on page open/load - this disables the problem of only calling 1st page .OnStepEntered()
        /// </summary>
        public void InitSteps()
        {
            // First initializing null

            CurrentStep = null;
            // Clearing first makes the old step exit and lets the first step enter even when its
            // type matches the old current step. With no steps, CurrentStep stays null.
            CurrentStep = Steps.FirstOrDefault();
        }

        /// <summary>
        /// Call on tab/page close/unload - reset current step to null (causes .OnStepExitedCalled)
        /// </summary>
        public void DeinitSteps()
        {
            CurrentStep = null;
        }

        #endregion

    }
}
