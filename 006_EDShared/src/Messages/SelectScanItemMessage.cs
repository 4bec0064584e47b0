/*
 * Message that wraps a reference to one ScanItemsViewModelBase node, so the receiver gets that
 * live instance.
 */
using ED.Shared.ScanItems.Base;

namespace ED.Shared.Messages
{
    public sealed class SelectScanItemMessage
    {
        public ScanItemsViewModelBase ViewModelBase { get; private set; }
        public SelectScanItemMessage(ScanItemsViewModelBase viewModelBase)
        {
            ViewModelBase = viewModelBase;
        }
    }
}
