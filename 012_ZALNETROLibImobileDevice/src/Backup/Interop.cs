/*
 * P/Invoke declarations for the mobilebackup2 protocol. A client is created from a device and a
 * service, or started in one step. It then exchanges versions, requests, status responses,
 * messages and raw bytes with the device. Each call is cdecl and returns a BackupError.
 */
using System;
using System.Runtime.InteropServices;

namespace ZALNETRO.LibImobileDevice.Backup
{
    internal static class Interop
    {
        [DllImport(Constants.MobileDllName, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
        public static extern BackupError mobilebackup2_client_new(IntPtr device, IntPtr service, out IntPtr client);

        [DllImport(Constants.MobileDllName, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
        public static extern BackupError mobilebackup2_client_free(IntPtr client);

        /// <summary>
        /// Starts the backup service on the device and creates the client in a single call. label
        /// is a caller-supplied string.
        /// </summary>
        [DllImport(Constants.MobileDllName, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
        public static extern BackupError mobilebackup2_client_start_service(
            IntPtr device,
            out IntPtr client,
            [In] [MarshalAs(UnmanagedType.LPStr)] string label);

        /// <summary>
        /// msg_plist and dlmessage are both native pointers filled on return.
        /// </summary>
        [DllImport(Constants.MobileDllName, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
        public static extern BackupError mobilebackup2_receive_message(IntPtr client, out IntPtr msg_plist,
            out IntPtr dlmessage);

        /// <summary>
        /// Raw transfers use a pinned managed buffer. length caps the number of bytes moved, and
        /// bytes reports the count actually moved.
        /// </summary>
        [DllImport(Constants.MobileDllName, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
        public static extern BackupError mobilebackup2_receive_raw(
            IntPtr client,
            byte[] data,
            uint length,
            out uint bytes);

        [DllImport(Constants.MobileDllName, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
        public static extern BackupError mobilebackup2_send_message(
            IntPtr client,
            [In] [MarshalAs(UnmanagedType.LPStr)] string message,
            IntPtr options);

        [DllImport(Constants.MobileDllName, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
        public static extern BackupError mobilebackup2_send_raw(
            IntPtr client,
            byte[] data,
            uint length,
            out uint bytes);

        /// <summary>
        /// Sends a named request with target and source identifiers and an options pointer.
        /// </summary>
        [DllImport(Constants.MobileDllName, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
        public static extern BackupError mobilebackup2_send_request(
            IntPtr client,
            [In] [MarshalAs(UnmanagedType.LPStr)] string request,
            [In] [MarshalAs(UnmanagedType.LPStr)] string target_identifier,
            [In] [MarshalAs(UnmanagedType.LPStr)] string source_identifier,
            IntPtr options);

        /// <summary>
        /// Unlike status1, status2 is a raw pointer rather than a string.
        /// </summary>
        [DllImport(Constants.MobileDllName, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
        public static extern BackupError mobilebackup2_send_status_response(
            IntPtr client,
            int status_code,
            [In] [MarshalAs(UnmanagedType.LPStr)] string status1,
            IntPtr status2);

        /// <summary>
        /// count is a byte, so at most 255 local versions can be offered, and it must match
        /// local_versions.Length. The remote side's version comes back in remote_version.
        /// </summary>
        [DllImport(Constants.MobileDllName, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
        public static extern BackupError mobilebackup2_version_exchange(
            IntPtr client,
            double[] local_versions,
            byte count,
            out double remote_version);
    }
}
