/*
 * First step of the connect-device popup, fixed at position 1 under the name "ConnectDeviceStep1".
 * It has two commands. One asks the restore popup, through the messenger, to go back to its first
 * tab. The other moves the owning tab on to its next step.
 */
using System.Diagnostics.Contracts;
using System.Windows.Controls;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using ZALNETRO.MVVM.ViewModel;
using ZALNETRO.DeviceRecovery.Messages;
using ZALNETRO.DeviceRecovery.ViewModel.Tabs;
using Ninject.Extensions.Logging;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups.ConnectDevice
{
    public class Step1ViewModel : TabStepViewModelBase
    {
        private ICommand _navigateBack;
        private ICommand _troubleshootCommand;

        public Step1ViewModel(ILogger logger) : base(logger)
        {
        }

        public ICommand NavigateBack
        {
            get
            {
                // Built on first read and then cached, so bindings always get the same command
                // instance.
                return _navigateBack ?? (_navigateBack = new RelayCommand(() =>
                {
                    MessengerInstance.Send(new RestorePopupResetToFirstTabMessage());
                }));
            }
        }

        public ICommand TroubleshootCommand
        {
            get
            {
                return _troubleshootCommand ?? (_troubleshootCommand = new RelayCommand(() =>
                {
                    // The owning tab assigns ParentTab when it collects its steps. Because steps
                    // are sorted by Order, this moves to whichever step comes after this one.
                    ParentTab.StepForward();
                }));
            }
        }

        public override int Order
        {
            get { return 1; }
        }

        public override string StepName
        {
            get { return "ConnectDeviceStep1"; }
        }
    }
}
