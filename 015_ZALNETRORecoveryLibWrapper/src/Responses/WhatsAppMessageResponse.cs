/*
 * Converts a JSON array of WhatsApp rows into WhatsappMessage records. It keeps rows that have
 * text or a date, parses the direction flag and the chat id, and numbers the rows upward from the
 * caller's last id.
 */
using System.Collections.Generic;
using ED.Shared.Data;
using Newtonsoft.Json;

namespace ZALNETRO.RecoveryLibWrapper.Responses
{
    internal class WhatsAppMessageResponse
    {
        [JsonProperty("ZText")]
        public string ZText { get; set; }

        [JsonProperty("ZToJid")]
        public string ZToJid { get; set; }

        [JsonProperty("ZFromJid")]
        public string ZFromJid { get; set; }

        /// <summary>
        /// The key is spelled with three s's to match the JSON, so a rename must keep this string
        /// as it is.
        /// </summary>
        [JsonProperty("ZMesssageDate")]
        public string ZMesssageDate { get; set; }

        [JsonProperty("IsFromMe")]
        public string IsFromMe { get; set; }

        [JsonProperty("ChatID")]
        public string ChatId { get; set; }

        public WhatsAppMessageResponse()
        {
        }
    }

    internal class GetWhatsAppMessageItems
    {
        public static List<BasicData> FromJson(string json, long lastIdRetrievalCollection)
        {
            List<BasicData> items = new List<BasicData>();

            if (string.IsNullOrEmpty(json))
                return items;

            var objects = JsonConvert.DeserializeObject<WhatsAppMessageResponse[]>(json, JsonConverterSettings.Settings);

            if (objects == null)
                return items;

            foreach (var o in objects)
            {
                try
                {
                    // A row with a date but no text is still kept.
                    if (string.IsNullOrEmpty(o.ZText) && string.IsNullOrEmpty(o.ZMesssageDate))
                        continue;

                    long resultIsFromMe = 0;
                    // The direction flag is passed on as parsed, and unparsable input leaves 0.
                    long.TryParse(o.IsFromMe, out resultIsFromMe);
                    long.TryParse(o.ChatId, out long chatId);

                    lastIdRetrievalCollection++;
                    // The date passes through as the raw string.
                    var item = new WhatsappMessage(lastIdRetrievalCollection, 1, resultIsFromMe, o.ZMesssageDate, o.ZText, chatId, null, null, null);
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
