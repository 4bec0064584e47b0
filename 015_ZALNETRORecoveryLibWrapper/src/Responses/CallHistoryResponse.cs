/*
 * Maps a JSON array of call-log rows to Call records in the same way as the other readers. It
 * deserializes with the shared settings, skips empty rows, and numbers the rest upward from the
 * caller's last id.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using ED.Shared.Data;

namespace ZALNETRO.RecoveryLibWrapper.Responses
{
    internal class CallHistoryResponse
    {
        [JsonProperty("Address")]
        public string Address { get; set; }

        [JsonProperty("Date")]
        public string Date { get; set; }

        [JsonProperty("Duration")]
        public string Duration { get; set; }

        [JsonProperty("Flags")]
        public string Flags { get; set; }

        public CallHistoryResponse()
        {
        }
    }

    internal class GetCallHistoryItems
    {
        public static List<BasicData> FromJson(string json, long lastIdRetrievalCollection)
        {
            List<BasicData> items = new List<BasicData>();

            if (string.IsNullOrEmpty(json))
                return items;


            var objects = JsonConvert.DeserializeObject<CallHistoryResponse[]>(json, JsonConverterSettings.Settings);

            if (objects == null)
                return items;

            foreach (var o in objects)
            {
                try
                {
                    // A duration that is missing or not an integer becomes 0, so both "12.5" and
                    // null give 0.
                    long.TryParse(o.Duration, out long duration);

                    // A row is kept if it has an address, a date or a non-zero duration; a row
                    // with only Flags set is skipped.
                    if (string.IsNullOrEmpty(o.Address) && string.IsNullOrEmpty(o.Date) && duration == 0)
                        continue;

                    lastIdRetrievalCollection++;
                    // Date and Flags reach Call as the unparsed strings from the JSON.
                    var item = new Call(lastIdRetrievalCollection, 1, o.Address, o.Date, duration, o.Flags, null);

                    items.Add(item);
                }
                catch
                {
                }               
            }

            return items;
        }
    }
}
