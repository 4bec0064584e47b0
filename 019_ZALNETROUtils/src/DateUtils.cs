using System;
using System.Globalization;

namespace ZALNETRO.Utils
{
    public static class DateUtils
    {
        /// <summary>
        /// Invariant culture keeps the text the same under every user locale. No offset or zone is
        /// written.
        /// </summary>
        public static string DateTimeToString(DateTime dateTime) => dateTime.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
    }
}
