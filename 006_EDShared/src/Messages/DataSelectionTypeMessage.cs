/*
 * Message that carries a single flag telling whether any data is currently selected.
 */
namespace ED.Shared.Messages
{
    public sealed class DataSelectionTypeMessage
    {
        public bool IsAnythingSelected { get; private set; }
        public DataSelectionTypeMessage(bool isAnythingSelected)
        {
            IsAnythingSelected = isAnythingSelected;
        }
    }
}
