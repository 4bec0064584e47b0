/*
 * Maps a JSON array of browser-history rows to BrowserHistoryEntry records. It keeps rows that
 * have a title or a URL and numbers them upward from the caller's last id.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using ED.Shared.Data;

namespace ZALNETRO.RecoveryLibWrapper.Responses
{
    internal class SafariHistoryResponse
    {
        [JsonProperty("Title")]
        public string Title { get; set; }

        [JsonProperty("Url")]
        public string Url { get; set; }

        [JsonProperty("LastVisitedDate")]
        public string LastVisitedDate { get; set; }

        [JsonProperty("VisitCount")]
        public string VisitCount { get; set; }

        public SafariHistoryResponse()
        {
        }
    }

    internal class GetSafariHistoryItems
    {
        public static List<BasicData> FromJson(string json, long lastIdRetrievalCollection)
        {
            List<BasicData> items = new List<BasicData>();

            if (string.IsNullOrEmpty(json))
                return items;

            var objects = JsonConvert.DeserializeObject<SafariHistoryResponse[]>(json, JsonConverterSettings.Settings);

            if (objects == null)
                return items;

            foreach(var o in objects)
            {
                try
                {
                    // A row needs a title or a URL; a visit date or a visit count alone does not
                    // keep it.
                    if (string.IsNullOrEmpty(o.Title) && string.IsNullOrEmpty(o.Url))
                        continue;

                    // A visit count that is not an integer becomes 0.
                    long.TryParse(o.VisitCount, out long visitCount);

                    lastIdRetrievalCollection++;
                    // LastVisitedDate passes through as the raw string from the JSON.
                    var item = new BrowserHistoryEntry(lastIdRetrievalCollection, 1, o.Url, o.Title, o.LastVisitedDate, visitCount
                    );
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
