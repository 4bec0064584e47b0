namespace ZALNETRO.Enums
{
    /// <summary>
    /// Tyope of exceptions that arise during export operations
    /// </summary>
    public enum ExportExceptionType
    {
        /// <summary>
        /// Not enough space
        /// </summary>
        NotEnoughSpace,
    }
}
