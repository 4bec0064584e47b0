/*
 * Message with no data that ScanItemsViewModelBase sends to ask for item counts to be
 * recalculated.
 */
namespace ED.Shared.Messages
{
    public class RecalculateItemsCountMessage
    {
        public RecalculateItemsCountMessage()
        {
        }
    }
}
