/*
 * View model with no state or commands of its own beyond what CommonViewModel supplies.
 */
using ZALNETRO.MVVM.ViewModel;
using Ninject.Extensions.Logging;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups
{
    public class NoDataSelectedPopupViewModel : CommonViewModel
    {
        public NoDataSelectedPopupViewModel(ILogger logger) : base(logger)
        {
        }
    }
}
