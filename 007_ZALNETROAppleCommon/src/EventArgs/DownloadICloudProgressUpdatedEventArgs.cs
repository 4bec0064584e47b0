/*
 * Immutable carrier for one decimal progress value, set in the constructor and read-only
 * afterwards.
 */
namespace ZALNETRO.Apple.Common.EventArgs
{
    public class DownloadICloudProgressUpdatedEventArgs
    {
        public decimal Progress { get; private set; }

        public DownloadICloudProgressUpdatedEventArgs(decimal progress)
        {
            Progress = progress;
        }
    }
}
