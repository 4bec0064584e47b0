/*
 * Maps a JSON array of message rows to Message records. It parses the direction flag and the
 * handle id as numbers and marks a row as iMessage from its Service text.
 */
using System.Collections.Generic;
using ED.Shared.Data;
using Newtonsoft.Json;

namespace ZALNETRO.RecoveryLibWrapper.Responses
{
    internal class MessageResponse
    {
        [JsonProperty("Text")]
        public string Text { get; set; }

        [JsonProperty("isFromMe")]
        public string IsFromMe { get; set; }

        [JsonProperty("Date")]
        public string Date { get; set; }

        [JsonProperty("FK_HANDLE_ID")]
        public string FkHandleId { get; set; }

        [JsonProperty("Service")]
        public string Service { get; set; }
    }

    internal class GetMessageItems
    {
        public static List<BasicData> FromJson(string json, long lastIdRetrievalCollection)
        {
            List<BasicData> messages = new List<BasicData>();

            if (string.IsNullOrEmpty(json))
                return messages;

            var objects = JsonConvert.DeserializeObject<MessageResponse[]>(json, JsonConverterSettings.Settings);

            if (objects == null)
                return messages;

            foreach (var o in objects)
            {
                try
                {
                    // A row survives if it has text, a date or a handle id; an empty row uses no
                    // id.
                    if (string.IsNullOrEmpty(o.Text) && string.IsNullOrEmpty(o.Date) && string.IsNullOrEmpty(o.FkHandleId))
                    {
                        continue;
                    }

                    long resultIsFromMe = 0;
                    // The parsed value goes to Message unchanged, and unparsable input leaves 0.
                    long.TryParse(o.IsFromMe, out resultIsFromMe);

                    long.TryParse(o.FkHandleId, out long resultFkHandleId);
                    // This is true only when Service is exactly "iMessage". The comparison is
                    // case-sensitive, so "imessage", "SMS" and null all give false.
                    var isiMessage = string.IsNullOrEmpty(o.Service) || o.Service != "iMessage" ? false : true;

                    lastIdRetrievalCollection++;
                    // Only the id, the text, the iMessage flag, the date, the direction and the
                    // handle id come from the row; the other arguments are fixed nulls and zeros.
                    var message = new Message(
                        lastIdRetrievalCollection,
                        1,
                        null,
                        o.Text,
                        null,
                        isiMessage,
                        o.Date,
                        resultIsFromMe,
                        resultFkHandleId,
                        0,
                        null,
                        null,
                        null,
                        null
                    );

                    messages.Add(message);
                }
                catch
                {
                }
            }

            return messages;
        }
    }
}
