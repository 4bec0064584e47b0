namespace ZALNETRO.Enums
{
    /// <summary>
    ///     Content type
    /// </summary>
    public enum ContentType
    {
        /// <summary>
        /// Images
        /// </summary>
        Images,

        /// <summary>
        /// Videos
        /// </summary>
        Videos,

        /// <summary>
        /// No attachment
        /// </summary>
        None
    }
}
