/*
 * Data objects that hold the JSON replies from the license server. EddActivation holds activate
 * and check replies, EddDeviceRegister holds device_register replies, and EddDeviceCheck holds
 * device_check replies. Newtonsoft.Json matches property names case-insensitively when
 * deserializing, so lower-case reply keys fill the capitalized properties.
 */
using System;

namespace Legacy.IW.DeviceLicenseManagement.Utils
{
    public class EddActivation
    {
        public string Success { get; set; }
        public string Error { get; set; }
        public string Max_sites { get; set; }
        public int License_limit { get; set; }
        public string Site_count { get; set; }
        /// <summary>
        /// Compared against the network time to decide whether a license has expired.
        /// </summary>
        public DateTime Expires { get; set; }
        public int Activations_left { get; set; }
        /// <summary>
        /// Status text such as "valid", "invalid" or "item_name_mismatch". The callers branch on it
        /// by exact string comparison.
        /// </summary>
        public string License { get; set; }
        public string Item_name { get; set; }
        public string Payment_id { get; set; }
        public string Customer_name { get; set; }
        public string Customer_email { get; set; }
    }

    public class EddDeviceRegister
    {
        public string duid { get; set; }
        public string serial { get; set; }
        /// <summary>
        /// RegisterDeviceWithCurrentLicence treats only "valid" as success.
        /// </summary>
        public string registration { get; set; }
        public int max_devices { get; set; }
        public int registered_devices { get; set; }

        public string licence { get; set; }
        public string item_name { get; set; }
        public DateTime expires { get; set; }
        public string payment_id { get; set; }
        public string customer_name { get; set; }
        public string customer_email { get; set; }
        public int license_limit { get; set; }
        public int site_count { get; set; }
        public int activations_left { get; set; }
    }

    public class EddDeviceCheck
    {
        public string duid { get; set; }
        public int max_devices { get; set; }
        /// <summary>
        /// Only the value 1 counts as registered. Any other value is treated as not registered.
        /// </summary>
        public int registered { get; set; } //1, 0
        /// <summary>
        /// Subtracted from max_devices to get the number of free device slots.
        /// </summary>
        public int registered_devices { get; set; }
    }

}
