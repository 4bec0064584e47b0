using System;

namespace ZALNETRO.DeviceLicenseManagement.Utils.EnigmaRecovery
{
    /// <summary>
    /// Class used for the Device Register operation on the EDD/Enigma Recovery server
    /// Used to register the device on user PC
    /// </summary>
    public class EddDeviceRegisterValueObject
    {
        public string duid { get; set; }

        public string serial { get; set; }

        /// <summary>
        /// Only "valid" is treated as a successful registration.
        /// </summary>
        public string registration { get; set; }

        public Int32 max_devices { get; set; }

        public Int32 registered_devices { get; set; }

        public string licence { get; set; }

        public string item_name { get; set; }

        /// <summary>
        /// Not nullable. A missing or unparsable date leaves DateTime.MinValue, because
        /// deserialization errors are swallowed.
        /// </summary>
        public DateTime expires { get; set; }

        public string payment_id { get; set; }

        public string customer_name { get; set; }

        public string customer_email { get; set; }

        public Int32 license_limit { get; set; }

        public Int32 site_count { get; set; }

        public Int32 activations_left { get; set; }
    }
}
