using System;

namespace ZALNETRO.Utils
{
    public static class TimeUtils
    {
        private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        // Apple's reference date for plist dates.
        private static readonly DateTime WebKitEpoch = new DateTime(2001, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static long DateTimeToUnixTime(DateTime dateTime) => (long)(dateTime.ToUniversalTime() - UnixEpoch).TotalSeconds;

        /// <summary>Null for a zero or negative time, which means no date was stored.</summary>
        public static DateTime? UnixTimeToDateTime(long seconds) => seconds > 0 ? UnixEpoch.AddSeconds(seconds).ToLocalTime() : (DateTime?)null;

        public static long DateTimeToWebKitTime(DateTime dateTime) => (long)(dateTime.ToUniversalTime() - WebKitEpoch).TotalSeconds;

        public static DateTime WebKitTimeToDateTime(int seconds) => WebKitEpoch.AddSeconds(seconds).ToLocalTime();

        /// <summary>
        /// Time left for a job at progress percent (0-100) started at start; zero while nothing is done.
        /// </summary>
        public static TimeSpan EstimateProgressFinish(decimal progress, DateTime start)
        {
            if (progress <= 0 || progress >= 100) return TimeSpan.Zero;
            var elapsed = DateTime.Now - start;
            return TimeSpan.FromTicks((long)(elapsed.Ticks * (100 - progress) / progress));
        }
    }
}
