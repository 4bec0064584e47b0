namespace ZALNETRO.RecoveryLib.Data
{
    /// <summary>
    /// Current recovery progress.
    /// </summary>
    public enum RecoveryProgress
    {
        /// <summary>
        /// Finished is 0, so a value left at its default reads as Finished.
        /// </summary>
        Finished = 0,

        Canceled,

        InProgress,

        Completed,

        Failed,
    }
}
