/*
 * Contract for a USB detector: after Start, plug and unplug events carry a parsed Device until
 * Stop, and EnumerateDevices lists connected devices asynchronously.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZALNETRO.AppleDevice.DeviceDetector.Data;

namespace ZALNETRO.AppleDevice.DeviceDetector
{
    public interface IUsbDeviceDetector
    {
        event EventHandler<UsbDevicePluggedInOutEventArgs> UsbDevicePluggedIn;
        event EventHandler<UsbDevicePluggedInOutEventArgs> UsbDevicePluggedOut;
        void Start();
        void Stop();
        Task<IEnumerable<Device>> EnumerateDevices();
    }
}
