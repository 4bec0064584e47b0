/*
 * Adds a bindable trial flag to a checkable scan item. Set raises a property change only when the
 * value actually differs.
 */
using ZALNETRO.DeviceRecovery.Infrastructure;
using Ninject.Extensions.Logging;

namespace ZALNETRO.DeviceRecovery.ViewModel.ScanResults.ScanItems
{
    public class ScanItemViewModelBase<T> : CheckableItemViewModel<T>, ICanBeTrial
    {
        private bool _isTrial;

        public bool IsTrial
        {
            get { return _isTrial; }
            set { Set(() => IsTrial, ref _isTrial, value); }
        }

        public ScanItemViewModelBase(T item, ILogger logger) : base(item, logger)
        {
        }
    }
}
