/*
 * Target type for deserializing the license server's activate and check replies. Json.NET matches
 * the JSON keys to these properties case-insensitively, and the callers read License, Expires,
 * Activations_left, License_limit and Error.
 */
using System;
using Newtonsoft.Json;

namespace ZALNETRO.DeviceLicenseManagement.Utils.EnigmaRecovery
{
    /// <summary>
    /// Class used for serialization/deserialization of the EDD activation service response
    /// </summary>
    public class EddActivationRecoveryValueObject
    {
        public string Success { get; set; }

        public string Error { get; set; }

        public string Max_sites { get; set; }

        /// <summary>
        /// A boolean limit becomes 0 through BoolToIntConverter.
        /// </summary>
        [JsonConverter(typeof(BoolToIntConverter))]
        public Int32 License_limit { get; set; }

        public string Site_count { get; set; }

        public DateTime? Expires { get; set; }

        public Int32 Activations_left { get; set; }

        public string License { get; set; }

        public string Item_name { get; set; }

        public string Payment_id { get; set; }

        public string Customer_name { get; set; }

        public string Customer_email { get; set; }
    }
}
