/*
 * Turns a notes database row into a Note with a title, a creation date and plain text, then sizes
 * and hashes it from those three values.
 */
using ZALNETRO.Utils;
using System;

namespace ED.Shared.Data
{
    [Serializable]
    [ProtoBuf.ProtoContract]
    public class Note : BasicData
    {
        #region Title
        [ProtoBuf.ProtoMember(3)]
        public string Title { get; private set; }

        #endregion

        #region CreationDate

        [ProtoBuf.ProtoMember(4)]
        public DateTime Date { get; private set; }

        #endregion

        #region Notes
        [ProtoBuf.ProtoMember(5)]
        public string Notes { get; set; }
        #endregion

        /// <summary>
        /// Not a ProtoMember, so it is not serialized, and the constructor never sets it.
        /// </summary>
        public string NotesOriginal { get; set; }
        public Note()
        {
            DataSize = GetDataSize();
        }

        public Note(long ROWID, long RECOVERED_FLAG, string CREATION_DATE, string TITLE, string PLAIN_CONTENT)
            : base(ROWID, RECOVERED_FLAG)
        {
            // IsRemoved comes from the base part, already built from ROWID and RECOVERED_FLAG, so
            // only removed notes have their title passed through NormalizeChars.
            Title = IsRemoved ? TITLE.NormalizeChars(' ') : TITLE;

            Notes = PLAIN_CONTENT;

            DateTime refDate;
            if (!string.IsNullOrEmpty(CREATION_DATE) && DateTime.TryParse(CREATION_DATE, out refDate))
            {
                Date = refDate;
            }
            else
            {
                // An empty or unparsable CREATION_DATE gives 1970-01-01 rather than
                // DateTime.MinValue.
                Date = new DateTime(1970, 1, 1);
            }

            DataSize = GetDataSize();
        }

        protected override ulong GetDataSize()
        {
            return
                base.GetDataSize()
                + GetTextSize(Title)
                + GetTextSize(Notes)
                + this.SizeOf<DateTime>()
                + 1;
        }

        public override int GetHashCode()
        {
            // An empty Title counts as 1 and empty Notes as 3, so an empty field still contributes
            // a fixed value.
            return (string.IsNullOrEmpty(Title) ? 1 : Title.GetHashCode())
                    ^ (Date.GetHashCode())
                    ^ (string.IsNullOrEmpty(Notes) ? 3 : Notes.GetHashCode());
        }
    }
}
