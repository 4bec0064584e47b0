namespace ZALNETRO.Enums.RecoveryLibWrapper
{
    /// <summary>
    /// Container for the device native OS
    /// </summary>
    public enum DeviceOS
    {
        /// <summary>
        /// iOS
        /// </summary>
        iOS,

        UnknownOS,
    }
}
