/*
 * P/Invoke declarations for device discovery and lifetime. They list the connected devices with a
 * count, open one device by its UDID into a native handle, and release that handle with
 * idevice_free.
 */
using System;
using System.Runtime.InteropServices;

namespace ZALNETRO.LibImobileDevice.Device;

internal static class Interop
{
    [DllImport(Constants.MobileDllName, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern DeviceError idevice_get_device_list(out IntPtr devices, out int number_of_devices);

    [DllImport(Constants.MobileDllName, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern DeviceError idevice_new(out IntPtr device, [In] [MarshalAs(UnmanagedType.LPStr)] string udid);

    [DllImport(Constants.MobileDllName, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern DeviceError idevice_free(IntPtr device);
}
