using System;
using System.Globalization;

namespace ZALNETRO.Utils
{
    public static class FormatUtils
    {
        private static readonly string[] SizeUnits = { "B", "KB", "MB", "GB", "TB" };

        /// <summary>
        /// Decimal units, so 16 * 10^9 bytes reads "16 GB".
        /// </summary>
        public static string FormatFileSize(ulong bytes)
        {
            double size = bytes;
            var unit = 0;
            // Capped at TB, so 2 * 10^15 bytes reads "2000 TB". 1,500,000 reads "1.5 MB".
            while (size >= 1000 && unit < SizeUnits.Length - 1)
            {
                size /= 1000;
                unit++;
            }
            // "0.##" drops trailing zeros, so 1,000,000 reads "1 MB".
            return string.Format(CultureInfo.CurrentCulture, "{0:0.##} {1}", size, SizeUnits[unit]);
        }

        /// <summary>
        /// Total hours, so 26 h 5 min reads "26:05:00" rather than wrapping at a day.
        /// </summary>
        public static string FormatTimeSpan(TimeSpan time) => string.Format("{0:00}:{1:00}:{2:00}", (int)time.TotalHours, time.Minutes, time.Seconds);

        public static string FormatDateTime(DateTime dateTime, bool withSeconds = false) =>
            dateTime.ToString(withSeconds ? "G" : "g", CultureInfo.CurrentCulture);

        public static string FormatDate(DateTime dateTime) => dateTime.ToString("d", CultureInfo.CurrentCulture);
    }
}
