using System;
using System.Runtime.InteropServices;
using System.Text;

namespace ZALNETRO.Utils
{
    /// <summary>
    /// UTF-8 strings and buffers across native calls.
    /// </summary>
    public static class InteropHelper
    {
        /// <summary>Null for a null pointer; reads up to the terminating zero.</summary>
        public static string PtrToStringUtf8(IntPtr ptr)
        {
            if (ptr == IntPtr.Zero) return null;
            var length = 0;
            while (Marshal.ReadByte(ptr, length) != 0) length++;
            return PtrToStringUtf8(ptr, length);
        }

        public static string PtrToStringUtf8(IntPtr ptr, int length) =>
            ptr == IntPtr.Zero ? null : Encoding.UTF8.GetString(PtrToBytes(ptr, length)).TrimEnd('\0');

        public static byte[] PtrToBytes(IntPtr ptr, int length)
        {
            var bytes = new byte[length];
            if (length > 0) Marshal.Copy(ptr, bytes, 0, length);
            return bytes;
        }

        /// <summary>A zero-terminated copy in unmanaged memory (AllocHGlobal); the native side copies it.</summary>
        public static IntPtr Utf8StringToPtr(string value)
        {
            var bytes = Encoding.UTF8.GetBytes(value + "\0");
            var ptr = Marshal.AllocHGlobal(bytes.Length);
            Marshal.Copy(bytes, 0, ptr, bytes.Length);
            return ptr;
        }
    }
}
