using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ED.Shared.Utils;
using GalaSoft.MvvmLight.Command;
using ZALNETRO.MVVM.ViewModel;
using ZALNETRO.Tracking;
using Ninject.Extensions.Logging;

namespace ED.Shared.ViewModels.Tabs
{
    /// <summary>
    /// Base for one step shown inside a TabWithStepsViewModelBase. ParentTab must be set before any
    /// navigation or helper call, or those calls do nothing.
    /// </summary>
    public abstract class TabStepViewModelBase : CommonDialogViewModel
    {
        private bool _isStepCompleted = false;
        private bool _canGoToPreviousStep = false;
        private bool _isStepVisible;
        private StepNamesEnum _stepEnumName;
        private ICommand _goToStepCommand;

        public TabStepViewModelBase(ILogger logger) : base(logger)
        {
        }

        public abstract string StepName { get; }

        public bool IsStepCompleted
        {
            get => _isStepCompleted;
            set => Set(() => IsStepCompleted,
                       ref _isStepCompleted,
                       value);
        }
        public bool CanGoToPreviousStep
        {
            get => _canGoToPreviousStep;
            set => Set(() => CanGoToPreviousStep,
                       ref _canGoToPreviousStep,
                       value);
        }

        public bool IsStepVisible
        {
            get => _isStepVisible;
            set => Set(() => IsStepVisible,
                       ref _isStepVisible,
                       value);
        }

        /// <summary>
        /// Jumps to the first step in the parent's list whose Order equals this step's Order. If
        /// two steps share an Order, the earlier one in the list wins.
        /// </summary>
        public ICommand GoToStepCommand => _goToStepCommand ?? (_goToStepCommand = new RelayCommand(() =>
                                                               {
                                                                   ParentTab?.GoToStepByOrder(Order);
                                                               }));
        public virtual RelayCommand NextStepCommand { get; }
        public virtual RelayCommand NavigateBackCommand { get; }

        public StepNamesEnum StepEnumName
        {
            get => _stepEnumName;
            set => Set(() => StepEnumName,
                       ref _stepEnumName,
                       value);
        }

        /// <summary>
        /// Default order of steps when activating all, unless order is set manually
        /// </summary>
        public virtual int Order { get; set; }

        /// <summary>
        /// Bind dynamic step icon
        /// </summary>
        public int StepNumberAfterModifiedDynamically { get; set; }


        public TabWithStepsViewModelBase ParentTab { get; set; }

        public virtual void OnStepEntered(object state)
        {
        }

        public virtual void OnStepExited()
        {
        }

        public virtual async Task OnStepCancelTask()
        {
            
        }

        #region Helpers

        /// <summary>
        /// In case when improper setting of steps has been used, this resets
        /// IsStepCompleted to false for repeated step changing
        /// </summary>
        public void ResetStepStatus()
        {
            IsStepCompleted = false;
        }

        /// <summary>
        /// Renumbers the visible steps 1..n in list order (Order and StepNumberAfterModifiedDynamically).
        /// Hidden steps keep their previous numbers. For example, visible, hidden, visible gives
        /// 1, unchanged, 2. With no visible steps nothing changes.
        /// </summary>
        public void ModifyOrderDynamically()
        {
            if (ParentTab?.Steps != null)
            {
                int i = 0;
                foreach (var step in ParentTab?.Steps)
                {
                    if (step.IsStepVisible)
                    {
                        ++i;
                        step.StepNumberAfterModifiedDynamically = i;
                        step.Order = i;
                    }
                }
            }
        }

        /// <summary>
        /// Marks all previous steps as completed
        /// </summary>
        public void EnsurePreviousStepsAreCompleted()
        {

            if (ParentTab?.Steps == null)
            {
                return;
            }

            // ParentTab.CurrentStep must be non-null here, or this throws.
            var currentStepNumber = ParentTab.CurrentStep.Order;
           
            // Compares by Order, not list position. A hidden step with an old, lower Order is
            // marked completed too.
            foreach (var x in ParentTab?.Steps.Where(x =>
                     x.Order < currentStepNumber))
            {
                if (!x.IsStepCompleted)
                {
                    x.IsStepCompleted = true;
                }
            }
        }

        /// <summary>
        /// Marks all steps as not completed
        /// </summary>
        public void EnsureAllStepsAreAllReset()
        {
            if (ParentTab?.Steps == null)
            {
                return;
            }

            // Resets every step, including this one and the current step.
            foreach (var x in ParentTab?.Steps)
            {
                x.ResetStepStatus();
            }
        }

        #endregion

    }
}
