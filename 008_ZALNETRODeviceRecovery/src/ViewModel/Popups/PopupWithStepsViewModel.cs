/*
 * Hosts a tab made of steps inside a dialog window. SetContext hands over the tab, and the
 * CurrentTab setter tears down the old tab's steps before starting the new one's. The popup closes
 * whenever a ClosePopupWithStepsMessage arrives, taking its result from the message.
 */
using MvvmDialogs;
using ZALNETRO.DeviceRecovery.ViewModel.Tabs;
using ZALNETRO.DeviceRecovery.Messages;
using ZALNETRO.MVVM.ViewModel;
using ZALNETRO.UIComponents.Controls.Window;
using Ninject.Extensions.Logging;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups
{
    public class PopupWithStepsViewModel : CommonDialogViewModel, IDialogWindowPopupWithStepContext
    {
        private TabWithStepsViewModelBase _currentTab;

        public PopupWithStepsViewModel(ILogger logger) : base(logger)
        {
            // Registered for the lifetime of this instance, so any such message sent anywhere
            // closes this popup.
            MessengerInstance.Register<ClosePopupWithStepsMessage>(this, m => { DialogResult = m.Result; });
        }

        public TabWithStepsViewModelBase CurrentTab
        {
            get { return _currentTab; }
            set
            {
                var oldTab = _currentTab;
                // The return value of Set is ignored. Assigning the same tab again therefore still
                // deinits and re-inits it.
                Set(() => CurrentTab, ref _currentTab, value);
                // Change the tab
                oldTab?.DeinitSteps();
                oldTab?.OnTabExited();
                // Start new tab. Bind its steps to popup thats shows them
                _currentTab?.InitSteps();
                _currentTab?.OnTabEntered();
            }
        }

        public void SetContext(object context)
        {
            var tab = context as TabWithStepsViewModelBase;
            // A context that is not a TabWithStepsViewModelBase is ignored, and the current tab
            // stays as it is.
            if (null == tab)
            {
                return;
            }
            CurrentTab = tab;
        }
    }
}
