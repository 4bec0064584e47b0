/*
 * P/Invoke declarations for lockdownd, the session through which a device is paired, queried and
 * asked to start services. A lockdown client is created from a device handle and a label. It then
 * starts services by identifier, such as those in ServiceNames. Each start yields a service
 * descriptor pointer that is released with lockdownd_service_descriptor_free.
 */
using System;
using System.Runtime.InteropServices;

namespace ZALNETRO.LibImobileDevice.Lockdown;

internal static class Interop
{
    [DllImport(Constants.MobileDllName, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern LockdownError lockdownd_client_new(IntPtr device, out IntPtr client,
        [In] [MarshalAs(UnmanagedType.LPStr)] string label);

    /// <summary>
    /// Takes the same arguments as lockdownd_client_new, with the handshake step done inside the
    /// native call.
    /// </summary>
    [DllImport(Constants.MobileDllName, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern LockdownError lockdownd_client_new_with_handshake(IntPtr device, out IntPtr client,
        [In] [MarshalAs(UnmanagedType.LPStr)] string label);

    [DllImport(Constants.MobileDllName, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern LockdownError lockdownd_client_free(IntPtr client);

    [DllImport(Constants.MobileDllName, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern LockdownError lockdownd_start_service(IntPtr client,
        [In] [MarshalAs(UnmanagedType.LPStr)] string identifier, out IntPtr service);

    /// <summary>
    /// Variant of lockdownd_start_service with the same arguments and output.
    /// </summary>
    [DllImport(Constants.MobileDllName, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern LockdownError lockdownd_start_service_with_escrow_bag(IntPtr client,
        [In] [MarshalAs(UnmanagedType.LPStr)] string identifier, out IntPtr service);

    [DllImport(Constants.MobileDllName, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern LockdownError lockdownd_service_descriptor_free(IntPtr service);

    /// <summary>
    /// device_name receives a pointer to a native string, not a managed one.
    /// </summary>
    [DllImport(Constants.MobileDllName, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern LockdownError lockdownd_get_device_name(IntPtr client, out IntPtr device_name);

    /// <summary>
    /// domain and key select one value, which comes back as a native pointer.
    /// </summary>
    [DllImport(Constants.MobileDllName, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern LockdownError lockdownd_get_value(IntPtr client,
        [In] [MarshalAs(UnmanagedType.LPStr)] string domain, [In] [MarshalAs(UnmanagedType.LPStr)] string key,
        out IntPtr value);

    /// <summary>
    /// validate_pair, pair and unpair each take a pair_record pointer alongside the client.
    /// </summary>
    [DllImport(Constants.MobileDllName, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern LockdownError lockdownd_validate_pair(IntPtr client, IntPtr pair_record);

    [DllImport(Constants.MobileDllName, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern LockdownError lockdownd_pair(IntPtr client, IntPtr pair_record);

    [DllImport(Constants.MobileDllName, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern LockdownError lockdownd_unpair(IntPtr client, IntPtr pair_record);

    [DllImport(Constants.MobileDllName, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern LockdownError lockdownd_enter_recovery(IntPtr client);
}

/// <summary>
/// Port and SSL flag of a started service. As a C# struct its layout is sequential, so the order
/// and types of the fields fix their offsets.
/// </summary>
public struct ServiceDescriptor
{
    public ushort Port;
    public byte SslEnabled;
}
