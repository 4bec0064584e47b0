/*
 * P/Invoke declarations for house arrest, which opens one app's storage on the device. A client is
 * created from a device and a service, sent a command with an app id, and queried for its result.
 * It can then back an AFC client through afc_client_new_from_house_arrest_client.
 */
using System;
using System.Runtime.InteropServices;

namespace ZALNETRO.LibImobileDevice.HouseArrest;

internal static class Interop
{
    [DllImport(Constants.MobileDllName, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern HouseArrestError house_arrest_client_new(IntPtr device, IntPtr service,
        out IntPtr client);

    [DllImport(Constants.MobileDllName, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern HouseArrestError house_arrest_client_free(IntPtr client);

    [DllImport(Constants.MobileDllName, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern HouseArrestError house_arrest_send_request(IntPtr client, IntPtr dict);

    /// <summary>
    /// command and appid are sent as ANSI strings, whereas house_arrest_send_request takes a
    /// prebuilt dictionary pointer.
    /// </summary>
    [DllImport(Constants.MobileDllName, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern HouseArrestError house_arrest_send_command(IntPtr client,
        [MarshalAs(UnmanagedType.LPStr)] string command, [MarshalAs(UnmanagedType.LPStr)] string appid);

    [DllImport(Constants.MobileDllName, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern HouseArrestError house_arrest_get_result(IntPtr client, out IntPtr dict);
}
