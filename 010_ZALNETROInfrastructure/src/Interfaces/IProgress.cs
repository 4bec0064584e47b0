namespace ZALNETRO.Infrastructure.Interfaces
{
    /// <summary>
    /// Receives progress updates.
    /// </summary>
    /// <typeparam name="T">The type of the progress value.</typeparam>
    public interface IProgress<in T>
    {
        /// <summary>
        /// Reports a progress update.
        /// </summary>
        /// <param name="progress">The progress value.</param>
        void Report(T progress);
    }
}
