/*
 * Maps a JSON array of note rows to Note records. It converts each note body from HTML to text and
 * stamps the note with its creation date, or with its modification date when no creation date is
 * present.
 */
using System.Collections.Generic;
using ED.Shared.Data;
using ZALNETRO.Utils;
using Newtonsoft.Json;

namespace ZALNETRO.RecoveryLibWrapper.Responses
{
    internal class NoteResponse
    {
        [JsonProperty("Title")]
        public string Title { get; set; }

        [JsonProperty("CreationDate")]
        public string CreationDate { get; set; }

        [JsonProperty("ModificationDate")]
        public string ModificationDate { get; set; }

        [JsonProperty("Note")]
        public string Note { get; set; }
    }

    internal class GetNotesItems
    {
        public static List<BasicData> FromJson(string json, long lastIdRetrievalCollection)
        {
            List<BasicData> newNotes = new List<BasicData>();

            if (string.IsNullOrEmpty(json))
                return newNotes;

            var objects = JsonConvert.DeserializeObject<NoteResponse[]>(json, JsonConverterSettings.Settings);

            if (objects == null)
                return newNotes;

            foreach (var o in objects)
            {
                try
                {
                    // A row is skipped only when the title, both dates and the body are all empty.
                    if (string.IsNullOrEmpty(o.Title) && string.IsNullOrEmpty(o.CreationDate) && string.IsNullOrEmpty(o.ModificationDate) && string.IsNullOrEmpty(o.Note))
                        continue;

                    lastIdRetrievalCollection++;
                    // This runs after the id is taken, so if the conversion throws, the row is
                    // dropped but its id number is still consumed.
                    o.Note = o.Note.ConvertHtmlToString();

                    // The creation date wins. The modification date is used only when the creation
                    // date is null or empty, and it may be empty too.
                    if (!string.IsNullOrEmpty(o.CreationDate))
                    {
                        newNotes.Add(new Note(lastIdRetrievalCollection, 1, o.CreationDate, o.Title, o.Note));
                    }
                    else
                    {
                        newNotes.Add(new Note(lastIdRetrievalCollection, 1, o.ModificationDate, o.Title, o.Note));
                    }
                }
                catch
                {
                }
            }                                            

            return newNotes;
        }
    }
}
