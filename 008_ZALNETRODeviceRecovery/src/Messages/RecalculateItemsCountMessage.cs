/*
 * A message type with no data, so receiving an instance is the whole signal.
 */
namespace ZALNETRO.DeviceRecovery.Messages
{
    class RecalculateItemsCountMessage
    {
        public RecalculateItemsCountMessage() { }
    }
}
