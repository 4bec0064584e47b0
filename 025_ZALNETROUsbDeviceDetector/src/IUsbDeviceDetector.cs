using System;
using System.Collections.Generic;
using ZALNETRO.UsbDeviceDetector.Data;

namespace ZALNETRO.UsbDeviceDetector
{
    /// <summary>
    /// Events arrive on a WMI thread, not the caller's.
    /// </summary>
    public interface IUsbDeviceDetector
    {
        event EventHandler<UsbDevicePluggedInEventArgs> UsbDevicePluggedIn;
        event EventHandler<UsbDevicePluggedInEventArgs> UsbDevicePluggedOut;
        void Start();
        void Stop();
        IEnumerable<Device> EnumerateDevices();
    }
}
