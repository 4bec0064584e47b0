namespace ZALNETRO.Enums
{
    /// <summary>
    ///     Connected device type
    /// </summary>
    public enum ConnectedDeviceType
    {
        /// <summary>
        ///     iPhone
        /// </summary>
        IPhone,

        /// <summary>
        ///     iPad
        /// </summary>
        IPad,
    }
}
