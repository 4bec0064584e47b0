/*
 * Second iCloud login screen, with a single Next command that moves forward the tab held in the
 * public ParentTab field. That field must be assigned before Next runs.
 */
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using ZALNETRO.DeviceRecovery.ViewModel.Tabs;
using ZALNETRO.MVVM.ViewModel;
using Ninject.Extensions.Logging;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups.iCloudLogin
{
    public class ICloudLoginStep2 : CommonViewModel
    {
        private ICommand _nextCommand;

        public ICommand Next
        {
            get
            {
                return _nextCommand ?? (_nextCommand = new RelayCommand(
                           () =>
                           {
                               ParentTab.StepForward();
                           }));
            }
        }

        /// <summary>
        /// Set from outside this class; Next reads it only when executed.
        /// </summary>
        public TabWithStepsViewModelBase ParentTab;

        public ICloudLoginStep2(ILogger logger) : base(logger)
        {
        }
    }
}
