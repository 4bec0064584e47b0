/*
 * Models a calendar event with title, location, notes, and start and end times. Date text that is
 * empty or unparsable becomes 1970-01-01, and the size and hash come from the stored fields.
 */
using System;
using ProtoBuf;

namespace ED.Shared.Data
{
    [Serializable]
    [ProtoContract]
    public class Event : BasicData
    {
        [ProtoMember(3)]
        public string Title { get; set; }

        public string TitleOriginal { get; set; }

        [ProtoMember(4)]
        public string Location { get; private set; }
        [ProtoMember(5)]
        public DateTime StartDate { get; private set; }
        [ProtoMember(6)]
        public DateTime EndDate { get; private set; }
        [ProtoMember(7)]
        public string Notes { get; set; }

        public string NotesOriginal { get; set; }

        public Event()
        {
            DataSize = GetDataSize();
        }

        public Event(long rowid, long RECOVERED_FLAG, string LOCATION_TITLE, string START_DATE, string END_DATE, string DESCRIPTION, string SUMMARY)
            : base(rowid, RECOVERED_FLAG)
        {
            Title = SUMMARY;
            Location = LOCATION_TITLE;
            Notes = DESCRIPTION;
            // Computing this before the dates are parsed gives the same result, because the
            // estimate counts the dates as a fixed 16 bytes.
            DataSize = GetDataSize();

            DateTime dateTime;

            if (!string.IsNullOrEmpty(START_DATE) && DateTime.TryParse(START_DATE, out dateTime))
            {
                StartDate = dateTime;
            }
            else
            {
                StartDate = new DateTime(1970, 1, 1);
            }

            if (!string.IsNullOrEmpty(END_DATE) && DateTime.TryParse(END_DATE, out dateTime))
            {
                EndDate = dateTime;
            }
            else
            {
                EndDate = new DateTime(1970, 1, 1);
            }
        }

        protected override ulong GetDataSize()
        {
            // Title "Gym", Location "Hall" and no notes give 8+6+8+16+0 = 38.
            return base.GetDataSize() + GetTextSize(Title) + GetTextSize(Location) + (2 * (sizeof(long))) + GetTextSize(Notes);
        }
        public override int GetHashCode()
        {
            // Location and Notes are left out, so events with the same title and times hash alike.
            return (string.IsNullOrEmpty(Title) ? 1 : Title.GetHashCode()) ^ StartDate.GetHashCode() ^ EndDate.GetHashCode();
        }
    }
}
