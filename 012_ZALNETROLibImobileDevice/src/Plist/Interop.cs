using System;
using System.Runtime.InteropServices;

namespace ZALNETRO.LibImobileDevice.Plist
{
    /// <summary>
    /// P/Invoke declarations for the native property-list library. Every pointer returned or passed
    /// here is a raw native node; ownership and freeing are decided by the PlistNode wrappers, not
    /// here.
    /// </summary>
    internal class Interop
    {
        /// <summary>
        /// Relative path, so it resolves against the process's DLL search path, which normally
        /// includes the application directory; the file must ship under that subfolder.
        /// </summary>
        private const string PlistDll = "lib\\imobiledevice\\libplist-2.0.dll";

        [DllImport(PlistDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr plist_new_dict();

        [DllImport(PlistDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void plist_free(IntPtr plist);

        /// <summary>
        /// The dictionary takes the item pointer into its own tree, so the caller must stop freeing
        /// it separately.
        /// </summary>
        [DllImport(PlistDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void plist_dict_set_item(IntPtr node, [In, MarshalAs(UnmanagedType.LPStr)] string key, IntPtr item);

        [DllImport(PlistDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr plist_dict_get_item(IntPtr node, [In, MarshalAs(UnmanagedType.LPStr)] string key);

        [DllImport(PlistDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint plist_dict_get_size(IntPtr node);

        [DllImport(PlistDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern PlistNodeType plist_get_node_type(IntPtr node);

        /// <summary>
        /// U1 marshals the native one-byte bool; the default four-byte BOOL marshalling would read
        /// the wrong width.
        /// </summary>
        [DllImport(PlistDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void plist_get_bool_val(IntPtr node, [MarshalAs(UnmanagedType.U1)] out bool val);

        [DllImport(PlistDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void plist_get_real_val(IntPtr node, [MarshalAs(UnmanagedType.R8)] out double val);

        [DllImport(PlistDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void plist_get_data_val(IntPtr node, out IntPtr dataPtr, out ulong length);

        [DllImport(PlistDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr plist_new_bool([MarshalAs(UnmanagedType.U1)] bool value);

        [DllImport(PlistDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr plist_copy(IntPtr node);

        /// <summary>
        /// Takes a pointer rather than a string so the caller controls the encoding; PlistNode
        /// passes UTF-8 bytes.
        /// </summary>
        [DllImport(PlistDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr plist_new_string(IntPtr valuePtr);

        [DllImport(PlistDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr plist_new_uint(ulong value);

        /// <summary>
        /// Seconds and microseconds are 32-bit here, so seconds beyond the int range cannot be
        /// expressed.
        /// </summary>
        [DllImport(PlistDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr plist_new_date(int sec, int usec);

        [DllImport(PlistDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr plist_new_data(byte[] bytes, long length);

        /// <summary>
        /// LPStr marshals through the ANSI code page, so non-ASCII text can be altered; the byte[]
        /// overload below avoids that.
        /// </summary>
        [DllImport(PlistDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void plist_from_xml([MarshalAs(UnmanagedType.LPStr)] string xml, uint length, out IntPtr nodePtr);

        [DllImport(PlistDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void plist_from_xml(byte[] xml, uint length, out IntPtr nodePtr);

        [DllImport(PlistDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void plist_from_bin(byte[] buffer, uint length, out IntPtr nodePtr);

        /// <summary>
        /// The returned buffer is allocated by the native side; length is in bytes, not characters.
        /// </summary>
        [DllImport(PlistDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void plist_to_xml(IntPtr plist, out IntPtr plist_xml, out int length);

        [DllImport(PlistDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void plist_to_bin(IntPtr plist, out IntPtr plist_bin, out int length);

        [DllImport(PlistDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr plist_new_array();

        [DllImport(PlistDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int plist_array_get_size(IntPtr node);

        [DllImport(PlistDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr plist_array_get_item(IntPtr node, int index);

        /// <summary>
        /// Takes only the item pointer, because the native node knows its parent array.
        /// </summary>
        [DllImport(PlistDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint plist_array_get_item_index(IntPtr itemNodePtr);

        [DllImport(PlistDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void plist_array_remove_item(IntPtr node, int index);

        [DllImport(PlistDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void plist_array_append_item(IntPtr node, IntPtr item);

        [DllImport(PlistDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void plist_array_insert_item(IntPtr node, IntPtr item, int index);

        [DllImport(PlistDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void plist_array_set_item(IntPtr node, IntPtr item, int index);

        [DllImport(PlistDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void plist_get_string_val(IntPtr node, out IntPtr str);

        [DllImport(PlistDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void plist_get_date_val(IntPtr node, out int sec, out int usec);

        [DllImport(PlistDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void plist_get_uint_val(IntPtr node, out ulong val);

        /// <summary>
        /// The iterator is allocated natively and must stay valid for as long as the dictionary is
        /// walked.
        /// </summary>
        [DllImport(PlistDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void plist_dict_new_iter(IntPtr node, out IntPtr iter);

        /// <summary>
        /// A zero key pointer marks the end of iteration.
        /// </summary>
        [DllImport(PlistDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void plist_dict_next_item(IntPtr node, IntPtr iter, out IntPtr key, out IntPtr val);

        [DllImport(PlistDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void plist_get_uid_val(IntPtr node, out ulong val);

        [DllImport(PlistDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void plist_dict_remove_item(IntPtr node, [In, MarshalAs(UnmanagedType.LPStr)] string key);
    }
}
