/*
 * A lazily created singleton that times a scan: a Stopwatch measures the duration, while
 * wall-clock start and stop times are kept as nullable DateTimes. Start and Stop create the
 * stopwatch on demand, so Init is optional, and GetElapsedTime returns null until the stopwatch
 * exists.
 */
using System;
using System.Diagnostics;

namespace ZALNETRO.Utils
{
    public class ScanPerformanceUtils : IMeasureTimePerformance
    {
        private static ScanPerformanceUtils _instance;
        private Stopwatch _stopWatch;
        /// <summary>
        /// Both stay null until Start or Stop is first called.
        /// </summary>
        private DateTime? _startTime;
        private DateTime? _stopTime;

        public DateTime? ScanStartedTime { get { return _startTime; } }
        public DateTime? ScanFinishedTime { get { return _stopTime; } }

        private ScanPerformanceUtils()
        {
        }

        public static ScanPerformanceUtils Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ScanPerformanceUtils();
                }

                return _instance;
            }
        }

        public void Init()
        {
            // Calling Init again replaces the stopwatch, dropping any time already measured.
            _instance._stopWatch = new Stopwatch();
        }

        public void Start()
        {
            if (_instance._stopWatch == null)
            {
                _instance.Init();
            }

            _instance._stopWatch.Start();
            _startTime = DateTime.Now;
        }

        public void Stop()
        {
            if (_instance._stopWatch == null)
            {
                _instance.Init();
            }

            _instance._stopWatch.Stop();
            _stopTime = DateTime.Now;
        }

        public string GetElapsedTime()
        {
            if (_instance._stopWatch == null)
            {
                return null;
            }

            // TimeSpan.Hours leaves out whole days, so 25 hours shows as 01:00:00.
            var ts = _instance._stopWatch.Elapsed;

            return string.Format("{0:00}:{1:00}:{2:00}", ts.Hours, ts.Minutes, ts.Seconds);
        }

        public static string ToChronometerString(DateTime date)
        {
            return string.Format("{0:00}:{1:00}:{2:00}", date.Hour, date.Minute, date.Second);
        }
    }
}
