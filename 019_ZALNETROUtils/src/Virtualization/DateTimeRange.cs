using System;

namespace ZALNETRO.Utils.Virtualization.EntityFilter
{
    /// <summary>
    /// An inclusive date filter.
    /// </summary>
    public class DateTimeRange
    {
        public DateTimeRange(DateTime start, DateTime end)
        {
            Start = start;
            End = end;
        }

        public DateTime Start { get; }

        public DateTime End { get; }

        /// <summary>
        /// Both ends are included; DateTime comparison ignores Kind, so both sides need the same
        /// clock.
        /// </summary>
        public bool ContainsDateTime(DateTime dateTime) => dateTime >= Start && dateTime <= End;

        public override bool Equals(object obj) => obj is DateTimeRange other && other.Start == Start && other.End == End;

        /// <summary>
        /// Equal ranges hash alike, as Equals requires.
        /// </summary>
        public override int GetHashCode() => Start.GetHashCode() ^ End.GetHashCode();
    }
}
