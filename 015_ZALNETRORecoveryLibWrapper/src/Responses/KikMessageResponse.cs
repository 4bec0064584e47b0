/*
 * Converts a JSON array of Kik chat rows into KikMessage records. It keeps only rows that have
 * text and numbers them upward from the caller's last id.
 */
using System.Collections.Generic;
using ED.Shared.Data;
using Newtonsoft.Json;

namespace ZALNETRO.RecoveryLibWrapper.Responses
{
    internal class KikMessageResponse
    {
        [JsonProperty("rowID")]
        public string RowId { get; set; }

        [JsonProperty("chatID")]
        public string ChatId { get; set; }

        [JsonProperty("Text")]
        public string Text { get; set; }

        [JsonProperty("Date")]
        public string Date { get; set; }

        [JsonProperty("IsFromMe")]
        public string IsFromMe { get; set; }

        public KikMessageResponse()
        {
        }
    }

    internal class GetKikMessageItems
    {
        public static List<BasicData> FromJson(string json, long lastIdRetrievalCollection)
        {
            List<BasicData> items = new List<BasicData>();

            if (string.IsNullOrEmpty(json))
                return items;

            var objects = JsonConvert.DeserializeObject<KikMessageResponse[]>(json, JsonConverterSettings.Settings);

            if (objects == null)
                return items;

            foreach(var o in objects)
            {
                try
                {
                    // Text is the only field a row needs; a row with a date but no text is skipped
                    // and uses no id.
                    if (string.IsNullOrEmpty(o.Text))
                        continue;

                    long resultIsFromMe = 0;
                    // If IsFromMe or ChatId cannot be parsed as an integer, it becomes 0.
                    long.TryParse(o.IsFromMe, out resultIsFromMe);
                    long.TryParse(o.ChatId, out long chatId);

                    // Values above 1 map to 1, and everything else maps to 0: "2" gives 1, while
                    // "1", "0" and unparsable input give 0.
                    resultIsFromMe = resultIsFromMe > 1 ? 1 : 0;

                    lastIdRetrievalCollection++;
                    // The date passes through as the raw string, and RowId is not passed on.
                    var item = new KikMessage(lastIdRetrievalCollection, 1, o.Text, o.Date, resultIsFromMe, chatId, null, null);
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
