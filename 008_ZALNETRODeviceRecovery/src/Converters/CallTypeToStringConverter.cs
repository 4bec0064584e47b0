/*
 * Maps a CallType enum value to a display string chosen per call type. Each case returns the text
 * held in the property of the same name on the converter instance, so an unset property returns
 * null. Values that are not a CallType, and call types with no case, give an empty string.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace ZALNETRO.DeviceRecovery.Converters
{
    [ValueConversion(typeof(ZALNETRO.Enums.CallType), typeof(string))]
    public class CallTypeToStringConverter : IValueConverter
    {
        /// <summary>
        /// Text returned for CallType.Incoming; each property below holds the text for the call
        /// type of the same name.
        /// </summary>
        public string Incoming { get; set; }
        
        public string Outgoing { get; set; }

        public string OutgoingNotAnswered { get; set; }

        public string Missed { get; set; }

        public string Blocked { get; set; }

        public string FaceTime { get; set; }

        public string OutgoingFaceTime { get; set; }

        public string IncomingFaceTime { get; set; }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The as cast to a nullable unboxes a boxed CallType and gives null for any other
            // type, such as an int or a string, so those values return the empty string.
            var callType = value as ZALNETRO.Enums.CallType?;

            if (callType == null)
            {
                return string.Empty;
            }

            switch (callType.Value)
            {
                case ZALNETRO.Enums.CallType.Outgoing:
                    return Outgoing;
                case ZALNETRO.Enums.CallType.Incoming:                   
                    return Incoming;
                case ZALNETRO.Enums.CallType.OutgoingNotAnswered:
                    return OutgoingNotAnswered;
                case ZALNETRO.Enums.CallType.Missed:
                    return Missed;
                case ZALNETRO.Enums.CallType.Blocked:
                    return Blocked;
                case ZALNETRO.Enums.CallType.FaceTime:
                    return FaceTime;
                case ZALNETRO.Enums.CallType.OutgoingFaceTime:
                    return OutgoingFaceTime;
                case ZALNETRO.Enums.CallType.IncomingFaceTime:
                    return IncomingFaceTime;
                // Reached by an enum number that is not one of the listed members, for example a
                // value cast from an int outside them.
                default:
                    return string.Empty;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }


}
