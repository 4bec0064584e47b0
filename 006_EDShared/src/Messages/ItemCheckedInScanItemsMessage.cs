/*
 * Message sent by ScanItemsViewModelBase.SetIsChecked, telling whether any scan item is still
 * checked.
 */
namespace ED.Shared.Messages
{
    public sealed class ItemCheckedInScanItemsMessage
    {
        public bool IsAnythingSelected { get; private set; }

        public ItemCheckedInScanItemsMessage(bool isAnythingSelected)
        {
            IsAnythingSelected = isAnythingSelected;
        }
    }
}
