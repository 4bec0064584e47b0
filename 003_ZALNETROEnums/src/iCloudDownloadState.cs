namespace ZALNETRO.Enums
{
    /// <summary>
    /// Icloud download state
    /// </summary>
    public enum iCloudDownloadState
    {
        /// <summary>
        /// Downloaded
        /// </summary>
        Downloaded,

        /// <summary>
        /// Not downloaded
        /// </summary>
        NotDownloaded,

        /// <summary>
        /// Partially downloaded
        /// </summary>
        PartiallyDownloaded,

        Error,

        DownloadingFailed,

    }
}
