using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ED.Shared.Utils;
using GalaSoft.MvvmLight.CommandWpf;
using ZALNETRO.DeviceRecovery.Messages;
using ZALNETRO.MVVM.ViewModel;
using Ninject.Extensions.Logging;

namespace ZALNETRO.DeviceRecovery.ViewModel.Tabs
{
	/// <summary>
	/// One wizard step inside a tab; ParentTab links it to its siblings and to navigation.
	/// </summary>
	public abstract class TabStepViewModelBase : CommonDialogViewModel
	{
		public abstract string StepName { get; }

		private string _title;
		public string Title
		{
			get { return _title; }
			set { Set(() => Title, ref _title, value); }
		}

		private double _taskProcessingPercentage;
		public double TaskProcessingPercentage
		{
			get => _taskProcessingPercentage;
			set => Set(() => TaskProcessingPercentage, ref _taskProcessingPercentage, value);
		}

		private bool _isStepCompleted;
		public bool IsStepCompleted
		{
			get { return _isStepCompleted; }
			set { Set(() => IsStepCompleted, ref _isStepCompleted, value); }
		}

		private bool _isStepError;
		public bool IsStepError
		{
			get { return _isStepError; }
			set { Set(() => IsStepError, ref _isStepError, value); }
		}

		private bool _showProgress;
		public bool ShowProgress
		{
			get { return _showProgress; }
			set { Set(() => ShowProgress, ref _showProgress, value); }
		}

		private bool _isProcessing;
		public bool IsProcessing
		{
			get { return _isProcessing; }
			set { Set(() => IsProcessing, ref _isProcessing, value); }
		}

		private bool _canGoToPreviousStep;
		public bool CanGoToPreviousStep
		{
			get { return _canGoToPreviousStep; }
			set { Set(() => CanGoToPreviousStep, ref _canGoToPreviousStep, value); }
		}

		private bool _isTrialBtnAvailable;
		public bool IsTrialBtnAvailable
		{
			get => _isTrialBtnAvailable;
			set
			{
				Set(() => IsTrialBtnAvailable, ref _isTrialBtnAvailable, value);

				// Setting true clears completion and pins progress at 80; setting false touches
				// nothing else.
				if (value)
				{
					IsStepCompleted = false;
					TaskProcessingPercentage = 80;
				}
			}
		}

		private bool _isStepVisible;
		public bool IsStepVisible
		{
			get { return _isStepVisible; }
			set { Set(() => IsStepVisible, ref _isStepVisible, value); }
		}

		public virtual string StepTitle { get; }

		private StepNamesEnum _stepEnumName;
		public StepNamesEnum StepEnumName
		{
			get => _stepEnumName;
			set => Set(() => StepEnumName, ref _stepEnumName, value);
		}

		public virtual GalaSoft.MvvmLight.Command.RelayCommand NextStepCommand { get; }

		public virtual GalaSoft.MvvmLight.Command.RelayCommand NavigateBackCommand { get; }

		public virtual int Order { get; set; }

		/// <summary>
		/// The order of the step after the tab was re-initialized and the order of step were
		/// modified (possibly some steps shouldn't be displayed)
		/// </summary>
		public int StepNumberAfterModifiedDynamically { get; set; }

		public TabWithStepsViewModelBase ParentTab { get; set; }

		public TabStepViewModelBase(ILogger logger) : base(logger)
		{

		}

		public virtual void OnStepEntered(object state)
		{
		}

		public virtual void OnStepExited()
		{

		}

		public virtual async Task OnStepCancelTask()
		{
		}

		/// <summary>
		/// Title goes back to the bare StepTitle, which drops any "n. " prefix until
		/// ModifyOrderDynamically runs again.
		/// </summary>
		public void ResetStepStatus()
		{
			IsStepCompleted = false;
			IsProcessing = false;
			ShowProgress = false;
			IsStepError = false;
			TaskProcessingPercentage = 0;
			Title = StepTitle;
			// Assigned false, so the 80% branch in the setter does not run.
			IsTrialBtnAvailable = false;
		}

		/// <summary>
		/// Since we are showing step title enlisted after each tab with order number i.e:
		/// 1. Scanning
		/// 2. Processing
		/// 3. Cold boot
		/// this function should be called when initializing the tab so we can be sure
		/// all items on left side menu will be displayed properly
		/// </summary>
		public void ModifyOrderDynamically()
		{
			if (ParentTab?.Steps != null)
			{
				var stepOrder = 0;

				// Hidden steps are skipped and keep whatever Order they had before.
				foreach (var step in ParentTab?.Steps)
				{
					if (step.IsStepVisible)
					{
						// Example: A visible, B hidden, C visible gives A Order 1 "1. A" and C
						// Order 2 "2. C".
						stepOrder++;
						step.StepNumberAfterModifiedDynamically = stepOrder;
						step.Order = stepOrder;

						// Stops the number from being prefixed twice when the tab is initialised
						// again.
						if (!step.Title.Contains($"{stepOrder}."))
						{
							step.Title = $"{stepOrder}. {step.StepTitle}";
						}
					}
				}
			}
		}

		/// <summary>
		/// Ensures that all preceding steps of the current step
		/// have been marked as completed so their names will be
		/// shown as a link on left-side menu
		/// </summary>
		public void EnsurePreviousStepsAreCompleted()
		{
			if (ParentTab?.Steps == null)
			{
				return;
			}

			// Compares by Order, so the visible steps should have been renumbered first.
			var currentStepNumber = ParentTab.CurrentStep.Order;

			foreach (var step in ParentTab.Steps.Where(x => x.Order < currentStepNumber))
			{
				if (!step.IsStepCompleted)
				{
					step.IsStepCompleted = true;
				}
			}
		}

		/// <summary>
		/// We will mark all steps to not run/completed
		/// </summary>
		public void EnsureAllStepsAreAllReset()
		{
			if (ParentTab?.Steps == null)
			{
				return;
			}

			foreach (var step in ParentTab?.Steps)
			{
				step.ResetStepStatus();
			}
		}

		protected void EnableOrDisableItemsOnLeftMenu(bool enable)
		{
			// Only broadcasts the request; whoever receives it decides what is enabled.
			MessengerInstance.Send(new ShowHideElementMessage(ShowHideElementMessage.ElementType.TabItems, enable));
		}

		#region Commands

		private ICommand _goToStepCommand;
		/// <summary>
		/// Redirect to specific step based on step order
		/// </summary>
		public ICommand GoToStepCommand => _goToStepCommand ?? (_goToStepCommand = new RelayCommand(() =>
			{
				// If several steps share this Order, GoToStepByOrder picks the earliest in Steps.
				ParentTab?.GoToStepByOrder(Order);
			}));

		#endregion
	}
}
