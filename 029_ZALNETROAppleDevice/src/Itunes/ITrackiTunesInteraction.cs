using System;

namespace ZALNETRO.AppleDevice.Itunes
{
    public interface ITrackiTunesInteraction
    {
        /// <summary>An iPhone is connected and being worked with.</summary>
        bool IsDeviceInLockDownState { get; set; }

        /// <summary>iTunes stopped while an iPhone was connected.</summary>
        event EventHandler ItunesProcessHasBeenKilled;
    }
}
