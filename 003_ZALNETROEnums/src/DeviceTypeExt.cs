namespace ZALNETRO.Enums
{
    /// <summary>
    ///     Extension method class for <see cref="DeviceType" />
    /// </summary>
    public static class DeviceTypeExt
    {
        #region Publics

        /// <summary>
        /// Gets the application name for the given value of DeviceType enum.
        /// </summary>
        /// <param name="deviceType">device type</param>
        public static ApplicationNames GetAppName(this DeviceType deviceType)
        {
            switch (deviceType)
            {
                case DeviceType.Iphone:
                case DeviceType.Ipad:
                case DeviceType.IOSDFU:
                case DeviceType.IOSRecovery:
                    return ApplicationNames.IosRecovery;
                case DeviceType.Android:
                    return ApplicationNames.AndroidRecovery;
                case DeviceType.SdCard:
                    return ApplicationNames.SdCardRecovery;
                default:
                    return ApplicationNames.Unknown;
            }
        }

        #endregion
    }
}
