/*
 * A message that carries one ScanItemsViewModelBase reference, stored by the constructor. The
 * private setter blocks assignment from outside the class.
 */
using ZALNETRO.DeviceRecovery.ViewModel.ScanResults;

namespace ZALNETRO.DeviceRecovery.Messages
{
    internal sealed class SelectScanItemMessage
    {
        #region Properties

        public ScanItemsViewModelBase ViewModelBase { get; private set; }

        #endregion

        public SelectScanItemMessage(ScanItemsViewModelBase viewModelBase)
        {
            ViewModelBase = viewModelBase;
        }
    }
}
