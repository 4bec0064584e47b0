using System;

namespace ZALNETRO.DeviceLicenseManagement.Utils.EnigmaRecovery
{
    /// <summary>
    /// Class used for the Device Check operation on the EDD/Enigma Recovery server
    /// Used to check if the device is already registered on user PC
    /// </summary>
    public class EddDeviceCheckValueObject
    {
        public string duid { get; set; }

        /// <summary>
        /// Free slots are computed as max_devices minus registered_devices.
        /// </summary>
        public Int32 max_devices { get; set; }

        /// <summary>
        /// Only 1 means the device is registered.
        /// </summary>
        public int registered { get; set; }

        public Int32 registered_devices { get; set; }
    }
}
