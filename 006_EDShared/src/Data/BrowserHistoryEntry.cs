/*
 * Represents one browser history row with its title, URL, last visit time and visit count, and
 * takes its id and removed flag from BasicData.
 */
using System;
using ProtoBuf;

namespace ED.Shared.Data
{
    [Serializable]
    [ProtoContract]
    public class BrowserHistoryEntry : BasicData
    {
        [ProtoMember(3)]
        public string Title { get; private set; }
        [ProtoMember(4)]
        public string Url { get; set; }

        /// <summary>
        /// Has no ProtoMember, so protobuf data does not carry it.
        /// </summary>
        public string UrlOrignal { get; set; }

        [ProtoMember(5)]
        public DateTime LastVisitedDate { get; private set; }
        [ProtoMember(6)]
        public long TimesVisited { get; private set; }

        public BrowserHistoryEntry()
        {
            DataSize = GetDataSize();
        }

        public BrowserHistoryEntry(long ROWID, long RECOVERED_FLAG, string URI, string TITLE, string LAST_VISITED_DATE, long VISIT_COUNT)
            : base(ROWID, RECOVERED_FLAG)
        {
            Title = TITLE;
            Url = URI;

            DateTime dateTime;
            
            // An empty or unparsable date falls back to 1970-01-01 instead of failing the row.
            if (!string.IsNullOrEmpty(LAST_VISITED_DATE) && DateTime.TryParse(LAST_VISITED_DATE, out dateTime))
            {
                LastVisitedDate = dateTime;
            }
            else
            {
                LastVisitedDate = new DateTime(1970, 1, 1);
            }

            TimesVisited = VISIT_COUNT;

            // Recomputed because the base constructor ran GetDataSize before Title and Url were
            // set.
            DataSize = GetDataSize();
        }
        protected override ulong GetDataSize()
        {
            // Title "News" and Url "a.b" give 8+8+6+16 = 38.
            return base.GetDataSize() + GetTextSize(Title) + GetTextSize(Url) + sizeof(long) + sizeof(long);

        }


        public override int GetHashCode()
        {
            return (string.IsNullOrEmpty(Title) ? 1 : Title.GetHashCode()) ^ (string.IsNullOrEmpty(Url) ? 2 : Url.GetHashCode()) ^ TimesVisited.GetHashCode();
        }
    }
}
