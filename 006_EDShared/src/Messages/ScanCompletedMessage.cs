/*
 * Message reporting whether a scan finished and whether it produced any data; both values are
 * read-only.
 */
namespace ED.Shared.Messages
{
    public class ScanCompletedMessage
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
