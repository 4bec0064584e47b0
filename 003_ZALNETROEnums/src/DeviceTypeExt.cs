using System;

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
            // Only Iphone maps to an application; Other and any unnamed value throw.
            if (deviceType == DeviceType.Iphone)
            {
                return ApplicationNames.IosRecovery;
            }

            // No message or parameter name is given, so the exception text is the default one.
            throw new ArgumentOutOfRangeException();
        }

        #endregion
    }
}
