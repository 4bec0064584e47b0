/*
 * Converts a JSON array of Viber chat rows into ViberMessage records. It derives the direction
 * from the Status text, parses the chat id, and joins the sender's name parts.
 */
using System.Collections.Generic;
using ED.Shared.Data;
using Newtonsoft.Json;

namespace ZALNETRO.RecoveryLibWrapper.Responses
{
    internal class ViberMessageResponse
    {
        [JsonProperty("rowID")]
        public string RowId { get; set; }

        [JsonProperty("chatID")]
        public string ChatId { get; set; }

        [JsonProperty("Status")]
        public string Status { get; set; }

        [JsonProperty("Text")]
        public string Text { get; set; }

        [JsonProperty("Date")]
        public string Date { get; set; }

        [JsonProperty("PhoneNumber")]
        public string PhoneNumber { get; set; }

        [JsonProperty("FirstName")]
        public string FirstName { get; set; }

        [JsonProperty("LastName")]
        public string LastName { get; set; }

        public ViberMessageResponse()
        {
        }
    }

    internal class GetViberMessageItems
    {
        public static List<BasicData> FromJson(string json, long lastIdRetrievalCollection)
        {
            List<BasicData> items = new List<BasicData>();

            if (string.IsNullOrEmpty(json))
                return items;

            var objects = JsonConvert.DeserializeObject<ViberMessageResponse[]>(json, JsonConverterSettings.Settings);

            if (objects == null)
                return items;

            foreach (var o in objects)
            {
                try
                {
                    // Only rows with text are converted; a skipped row uses no id.
                    if (string.IsNullOrEmpty(o.Text))
                        continue;

                    // Only a Status of exactly "received" gives 0. Every other value gives 1,
                    // including null and "Received".
                    int inOut = o.Status == "received" ? 0 : 1;
                    // A chat id that cannot be parsed becomes 0.
                    long.TryParse(o.ChatId, out long chatId);

                    lastIdRetrievalCollection++;
                    // The name parts are joined with no separator, so "Ann" and "Lee" give
                    // "AnnLee". A null part acts as an empty string, so two nulls give "".
                    var item = new ViberMessage(lastIdRetrievalCollection, 1, o.Text, o.PhoneNumber, o.Date, inOut, chatId, null, o.FirstName + o.LastName, null);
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
