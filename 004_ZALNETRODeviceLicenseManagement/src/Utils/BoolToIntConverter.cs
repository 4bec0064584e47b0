/*
 * A Json.NET converter that only reads. A JSON boolean becomes 0, a string that parses as an Int32
 * becomes that number, and any other value is returned as the reader holds it. Writing emits
 * nothing.
 */
using System;
using Newtonsoft.Json;

namespace ZALNETRO.DeviceLicenseManagement.Utils
{
    /// <summary>
    /// Converts edd's boolean values to int (0)
    /// </summary>
    internal class BoolToIntConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            //NO-OP
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.ValueType.FullName == typeof(bool).FullName)
            {
                return 0;
            }

            if (reader.ValueType.FullName == typeof(string).FullName)
            {
                int ret;
                // For example, the string "5" yields 5, while "abc" fails TryParse and falls
                // through to return the raw string.
                if (Int32.TryParse(reader.Value.ToString(), out ret))
                {
                    return ret;
                }
            }

            return reader.Value;
        }

        public override bool CanConvert(Type objectType)
        {
            return true;
        }
    }
}
