namespace ZALNETRO.Enums.RecoveryLibWrapper
{
    /// <summary>
    /// Log priority
    /// </summary>
    public enum LogPriority
    {
        /// <summary>
        /// Error log
        /// </summary>
        Error = 300,

        /// <summary>
        /// Warning log
        /// </summary>
        Warn = 400,

        /// <summary>
        /// Info log
        /// </summary>
        Info = 600,

        /// <summary>
        /// Debug log
        /// </summary>
        Debug = 700,

        /// <summary>
        /// No log
        /// </summary>
        NoLog = 800,
    }
}
