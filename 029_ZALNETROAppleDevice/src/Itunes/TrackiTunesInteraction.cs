using System;
using System.Diagnostics;
using System.Threading;

namespace ZALNETRO.AppleDevice.Itunes
{
    /// <summary>Watches the iTunes process every 2 seconds.</summary>
    public class TrackiTunesInteraction : ITrackiTunesInteraction
    {
        private readonly Timer _timer;
        private bool _wasRunning;

        public TrackiTunesInteraction()
        {
            // The callback runs on a thread-pool thread, so handlers are not called on the UI
            // thread.
            _timer = new Timer(_ => Check(), null, 2000, 2000);
        }

        public bool IsDeviceInLockDownState { get; set; }

        public event EventHandler ItunesProcessHasBeenKilled;

        private void Check()
        {
            var running = Process.GetProcessesByName("iTunes").Length > 0;
            // Only a change from running to stopped fires the event; if iTunes is absent from the
            // start, it never fires.
            if (_wasRunning && !running && IsDeviceInLockDownState) ItunesProcessHasBeenKilled?.Invoke(this, EventArgs.Empty);
            _wasRunning = running;
        }
    }
}
