/*
 * Immutable message carrying a start flag and a search-for-deleted flag.
 */
namespace ZALNETRO.DeviceRecovery.Messages
{
    class StartScanMessage
    {
        public bool Start { get; private set; }

        public bool SearchForDeleted { get; private set; }

        /// <summary>
        /// SearchForDeleted defaults to true when only start is given.
        /// </summary>
        public StartScanMessage(bool start, bool searchForDeleted = true)
        {
            Start = start;
            SearchForDeleted = searchForDeleted;
        }
    }
}
