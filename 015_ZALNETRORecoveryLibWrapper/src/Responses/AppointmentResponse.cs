/*
 * Turns a JSON array of calendar rows into Event records. AppointmentResponse is the shape of one
 * row. GetCalendarItems.FromJson deserializes the array with the shared JsonConverterSettings,
 * drops rows that carry no text, and numbers the remaining rows upward from the id the caller
 * passes in.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using ED.Shared.Data;

namespace ZALNETRO.RecoveryLibWrapper.Responses
{
    internal class AppointmentResponse
    {
        [JsonProperty("Description")]
        public string Description { get; set; }

        [JsonProperty("EndDate")]
        public string EndDate { get; set; }

        [JsonProperty("LocationTitle")]
        public string LocationTitle { get; set; }

        [JsonProperty("StartDate")]
        public string StartDate { get; set; }

        [JsonProperty("Summary")]
        public string Summary { get; set; }

        public AppointmentResponse()
        {
        }
    }

    internal class GetCalendarItems
    {
        /// <summary>
        /// Ids continue from lastIdRetrievalCollection: with 10 passed in and three usable rows,
        /// the events get 11, 12 and 13. The parameter is a by-value copy, so the caller's own
        /// variable is not advanced.
        /// </summary>
        public static List<BasicData> FromJson(string json, long lastIdRetrievalCollection)
        {
            List<BasicData> events = new List<BasicData>();

            if (string.IsNullOrEmpty(json))
                return events;

            // Malformed JSON throws here, outside the per-row try, so the error reaches the caller
            // instead of yielding a partial list.
            var objects = JsonConvert.DeserializeObject<AppointmentResponse[]>(json, JsonConverterSettings.Settings);

            if (objects == null)
                return events;

            foreach (var o in objects)
            {
                try
                {
                    // A row needs a description, a summary or a location; start and end dates
                    // alone do not keep it, and a skipped row uses no id.
                    if (string.IsNullOrEmpty(o.Description) && string.IsNullOrEmpty(o.Summary) && string.IsNullOrEmpty(o.LocationTitle))
                        continue;

                    lastIdRetrievalCollection++;

                    // Both dates pass through as the raw strings from the JSON.
                    Event objEvent = new Event(
                        lastIdRetrievalCollection,
                        1,
                        o.LocationTitle,
                        o.StartDate,
                        o.EndDate,
                        o.Description,
                        o.Summary
                    );

                    events.Add(objEvent);
                }
                catch
                {
                }
            }

            return events;
        }
    }
}
