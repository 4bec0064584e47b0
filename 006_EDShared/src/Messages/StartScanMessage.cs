/*
 * Immutable message saying whether a scan starts and whether it searches for deleted items, which
 * defaults to true.
 */
namespace ED.Shared.Messages
{
    public class StartScanMessage
    {
        public bool Start { get; private set; }
        public bool SearchForDeleted { get; private set; }

        public StartScanMessage(bool start, bool searchForDeleted = true)
        {
            Start = start;
            SearchForDeleted = searchForDeleted;
        }
    }
}
