/*
 * Immutable message with a single flag saying whether scan results are being populated.
 */
namespace ZALNETRO.DeviceRecovery.Messages
{
    class PopulatingScanResultMessage
    {
        public bool IsPopulating { get; private set; }

        public PopulatingScanResultMessage(bool isPopulating)
        {
            IsPopulating = isPopulating;
        }
    }
}
