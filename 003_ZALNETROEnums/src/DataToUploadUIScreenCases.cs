namespace ZALNETRO.Enums
{
    /// <summary>
    /// Two screens of data to upload display
    /// </summary>
    public enum DataToUploadUIScreenCases
    {
        /// <summary>
        /// Undertermined
        /// </summary>
        Undertermined,

        /// <summary>
        /// Partial pictures and email accounts
        /// </summary>
        Case1,

        /// <summary>
        /// Partial pictures, starting recovery over from device
        /// </summary>
        Case2,

        /// <summary>
        /// Clear cloud data, recovery over from device
        /// </summary>
        Case3,
    }
}
