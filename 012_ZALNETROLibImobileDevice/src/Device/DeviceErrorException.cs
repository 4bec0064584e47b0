/*
 * Exception carrying a DeviceError code, used when native device calls such as idevice_new fail.
 */
using ZALNETRO.LibImobileDevice.Common;

namespace ZALNETRO.LibImobileDevice.Device
{
    public class DeviceErrorException : ExceptionBase<DeviceError>
    {
        public DeviceErrorException(DeviceError error) : base(error)
        {
        }

        public DeviceErrorException(string message, DeviceError error) : base(message, error)
        {
        }
    }
}
