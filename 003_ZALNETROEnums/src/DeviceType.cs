namespace ZALNETRO.Enums
{
    /// <summary>
    /// Device type
    /// </summary>
    public enum DeviceType
    {
        /// <summary>
        /// Iphone
        /// </summary>
        Iphone,

        /// <summary>
        /// Other
        /// </summary>
        Other,

        Ipad,
        Android,
        SdCard,
        WindowsPhone,
        IOSDFU,
        IOSRecovery,
        Bnd,
    }
}
