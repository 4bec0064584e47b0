using System.Threading;

namespace ZALNETRO.Utils
{
    public static class AppGuidUtil
    {
        /// <summary>
        /// True when another process holds the named mutex for this guid; otherwise the mutex is now
        /// owned by the caller and returned.
        /// </summary>
        public static bool CheckForRunningApp(string guid, out Mutex mutex)
        {
            mutex = new Mutex(true, @"Global\" + guid, out var createdNew);
            if (createdNew) return false;
            mutex.Dispose();
            mutex = null;
            return true;
        }
    }
}
