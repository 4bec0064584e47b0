/*
 * Models one call log entry and turns the raw source values into a CallType. Live rows, with
 * recovered flag 0, carry a text label that ParseCallType reads. Recovered rows carry an integer
 * code, which ParseCallTypeWhenRecovered maps through the same labels. CallTypeToString turns the
 * enum back into those labels. Date text that cannot be parsed becomes 1970-01-01.
 */
using System;
using ProtoBuf;
using ZALNETRO.Enums;

namespace ED.Shared.Data
{
    [Serializable]
    [ProtoContract]
    public class Call : BasicData
    {
        [ProtoMember(3)]
        public string Name { get; set; }
        [ProtoMember(4)]
        public string Phone { get; set; }

        public string PhoneOriginal { get; set; } 

        [ProtoMember(5)]
        public DateTime DateTime { get; set; }

        public string DateTimeOriginal { get; set; } 

        [ProtoMember(6)]
        public CallType Type { get; private set; }
        [ProtoMember(7)]
        public int Duration { get; private set; }
        [ProtoMember(8)]
        public string ProfileImage { get; set; }

        public Call()
        {
            DataSize = GetDataSize();
        }

        /// <summary>
        /// RECOVERED_FLAG goes to the base as the removed flag, true only for 1, and also selects
        /// how CALL_TYPE is read.
        /// </summary>
        public Call(long ROWID, long RECOVERED_FLAG,  string TELEPHONE_NUMBER, string DATE, long DURATION, string CALL_TYPE, string NAME)
            : base(ROWID, RECOVERED_FLAG)
        {
           

            Name = NAME;
            Phone = TELEPHONE_NUMBER;
            DateTime dateTime;

            if (!string.IsNullOrEmpty(DATE) && DateTime.TryParse(DATE, out dateTime))
            {
                DateTime = dateTime;
            }
            else
            {
                DateTime = new DateTime(1970, 1, 1);
            }

            // The cast is unchecked by default, so a duration beyond the int range wraps.
            Duration = (int)DURATION;

            // Only 0 selects the label path; any other flag value reads CALL_TYPE as a number.
            if (RECOVERED_FLAG == 0)
            {
                Type = ParseCallType(CALL_TYPE);
            }
            else
            {
                int type = 0;

                if (Int32.TryParse(CALL_TYPE, out type))
                {
                    Type = ParseCallTypeWhenRecovered(type, Duration);
                }
                else
                {
                    // A non-numeric code on a recovered row defaults to Incoming.
                    Type = CallType.Incoming;
                }
            }
            // Recomputed because the base constructor ran GetDataSize before Name and Phone were
            // set.
            DataSize = GetDataSize();
           
        }

        /// <summary>
        /// Exact, case-sensitive match; null, unknown or differently cased text yields Incoming.
        /// </summary>
        private static CallType ParseCallType(string type)
        {
            switch (type)
            {
                case "Incoming - Answered":
                    return CallType.Incoming;
                case "Incoming - Not answered":
                    return CallType.IncomingNotAnswered;
                case "Incoming - Missed call":
                    return CallType.Missed;
                case "Outgoing - Answered":
                    return CallType.Outgoing;
                case "Outgoing - Not answered":
                    return CallType.OutgoingNotAnswered;
                case "Blocked call":
                    return CallType.Blocked;
                case "FaceTime":
                    return CallType.FaceTime;
                case "Outgoing - FaceTime":
                    return CallType.OutgoingFaceTime;
                case "Incoming - FaceTime":
                    return CallType.IncomingFaceTime;
                default:
                    return CallType.Incoming;
            }
        }

        /// <summary>
        /// Codes 0 and 4 mean incoming and 1 and 5 mean outgoing, split by duration: code 1 with
        /// duration 0 gives OutgoingNotAnswered, and with 42 gives Outgoing. Codes 0 or 4 with zero
        /// duration give Missed, not IncomingNotAnswered. Codes 8, 16, 20 and 21 ignore duration,
        /// and any other code gives Incoming.
        /// </summary>
        private static CallType ParseCallTypeWhenRecovered(int type, int duration)
        {
            if (type == 0 || type == 4)
            {
                if (duration == 0)
                {
                    return ParseCallType("Incoming - Missed call");
                }

                return ParseCallType("Incoming - Answered");
            }

            if (type == 1 || type == 5)
            {
                if (duration == 0)
                {
                    return ParseCallType("Outgoing - Not answered");
                }

                return ParseCallType("Outgoing - Answered");
            }

            if (type == 8)
            {
                return ParseCallType("Blocked call");
            }

            if (type == 16)
            {
                return ParseCallType("FaceTime");
            }

            if (type == 21)
            {
                return ParseCallType("Outgoing - FaceTime");
            }

            if (type == 20)
            {
                return ParseCallType("Incoming - FaceTime");
            }

            return CallType.Incoming;
        }

        /// <summary>
        /// Inverse of ParseCallType for the nine mapped values; any other CallType value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public string CallTypeToString()
        {
            switch (Type)
            {
                case CallType.Incoming:
                    return "Incoming - Answered";
                case CallType.IncomingNotAnswered:
                    return "Incoming - Not answered";
                case CallType.Outgoing:
                    return "Outgoing - Answered";
                case CallType.OutgoingNotAnswered:
                    return "Outgoing - Not answered";
                case CallType.Missed:
                    return "Incoming - Missed call";
                case CallType.Blocked:
                    return "Blocked call";
                case CallType.FaceTime:
                    return "FaceTime";
                case CallType.OutgoingFaceTime:
                    return "Outgoing - FaceTime";
                case CallType.IncomingFaceTime:
                    return "Incoming - FaceTime";
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        protected override ulong GetDataSize()
        {
            // 8 base bytes, UTF-16 Name and Phone, 8 for the date and 4 each for duration and
            // type; Name "Bob" and Phone "123" give 8+6+6+16 = 36.
            return base.GetDataSize() + GetTextSize(Name) + GetTextSize(Phone) + sizeof(long) + sizeof(int) + sizeof(int);

        }


        public override int GetHashCode()
        {
            // An empty phone contributes 1 in place of a string hash, and Name is left out, so
            // entries that differ only by name hash alike.
            return (string.IsNullOrEmpty(Phone) ? 1 : Phone.GetHashCode()) ^ DateTime.GetHashCode() ^ Duration.GetHashCode() ^ Type.GetHashCode();
        }
    }
}
