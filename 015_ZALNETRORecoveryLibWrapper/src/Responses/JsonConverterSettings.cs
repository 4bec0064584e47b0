/*
 * Holds the single serializer settings object that the Get*Items readers share.
 */
using Newtonsoft.Json;

namespace ZALNETRO.RecoveryLibWrapper.Responses
{
    internal class JsonConverterSettings
    {
        public JsonConverterSettings()
        {
        }

        /// <summary>
        /// DateParseHandling.None keeps date-like values as the exact text from the JSON instead of
        /// parsing them into DateTime; metadata properties such as $type are ignored.
        /// </summary>
        public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            MetadataPropertyHandling = MetadataPropertyHandling.Ignore,
            DateParseHandling = DateParseHandling.None
        };
    }
}
