/*
 * An immutable message that pairs two flags, set once by the constructor and then read-only.
 */
namespace ZALNETRO.DeviceRecovery.Messages
{
    class ScanCompletedMessage
    {
        public bool IsScanCompleted { get; }
        public bool HasData { get; }

        public ScanCompletedMessage(bool isScanCompleted, bool hasData)
        {
            IsScanCompleted = isScanCompleted;
            HasData = hasData;
        }
    }
}
