/*
 * P/Invoke declarations for the AFC functions of the native library. Each is cdecl and returns an
 * AfcError that callers compare against Success. ExactSpelling = false lets the runtime also try
 * names with an A or W suffix. String arguments are marshalled as LPStr, a null-terminated ANSI
 * string.
 */
using System;
using System.Runtime.InteropServices;

namespace ZALNETRO.LibImobileDevice.Afc
{
    internal static class Interop
    {
        [DllImport(Constants.MobileDllName, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
        public static extern AfcError afc_client_new(IntPtr device, IntPtr service, out IntPtr client);

        [DllImport(Constants.MobileDllName, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
        public static extern AfcError afc_client_free(IntPtr client);

        [DllImport(Constants.MobileDllName, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
        public static extern AfcError afc_get_device_info(IntPtr client, out IntPtr device_information);

        /// <summary>
        /// On success, directory_information points to a NULL-terminated array of strings.
        /// Client.ListDirectory walks that array and then releases it with afc_dictionary_free.
        /// </summary>
        [DllImport(Constants.MobileDllName, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
        public static extern AfcError afc_read_directory(
            IntPtr client,
            [In] [MarshalAs(UnmanagedType.LPStr)] string path,
            out IntPtr directory_information);

        [DllImport(Constants.MobileDllName, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
        public static extern AfcError afc_dictionary_free(IntPtr dictionary);

        /// <summary>
        /// The returned ulong is the file handle that the read, write, lock and close calls below
        /// take, together with the same client.
        /// </summary>
        [DllImport(Constants.MobileDllName, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
        public static extern AfcError afc_file_open(
            IntPtr client,
            [In] [MarshalAs(UnmanagedType.LPStr)] string filename,
            FileMode file_mode,
            out ulong handle);

        /// <summary>
        /// data is a managed array pinned for the call, so the native side writes straight into it.
        /// length must not exceed data.Length.
        /// </summary>
        [DllImport(Constants.MobileDllName, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
        public static extern AfcError afc_file_read(IntPtr client, ulong handle, byte[] data, uint length,
            out uint bytes_read);

        [DllImport(Constants.MobileDllName, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
        public static extern AfcError afc_file_write(IntPtr client, ulong handle, byte[] data, uint length,
            out uint bytes_written);

        [DllImport(Constants.MobileDllName, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
        public static extern AfcError afc_file_lock(IntPtr client, ulong handle, LockOperation operation);

        [DllImport(Constants.MobileDllName, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
        public static extern AfcError afc_file_close(IntPtr client, ulong handle);

        /// <summary>
        /// Builds an AFC client on top of a house arrest session, the route taken by Client's
        /// second constructor.
        /// </summary>
        [DllImport(Constants.MobileDllName, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
        public static extern AfcError afc_client_new_from_house_arrest_client(IntPtr houseArrestClient, out IntPtr client);

        [DllImport(Constants.MobileDllName, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
        public static extern AfcError afc_make_directory(IntPtr client, [MarshalAs(UnmanagedType.LPStr)] string path);
    }
}
