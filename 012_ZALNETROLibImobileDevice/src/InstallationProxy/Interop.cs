/*
 * Declares the installation proxy entry points of the native library, called with Cdecl. Each
 * returns an InstallationProxyError code.
 */
using System;
using System.Runtime.InteropServices;

namespace ZALNETRO.LibImobileDevice.InstallationProxy
{
    class Interop
    {
        /// <summary>
        /// Unlike the other Interop classes shown, this one has no iOS branch, so it always binds
        /// to this relative library path.
        /// </summary>
        private const string DLL = "lib\\imobiledevice\\libimobiledevice-1.0.dll";

        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern InstallationProxyError instproxy_client_new(IntPtr device, IntPtr service, out IntPtr client);

        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern InstallationProxyError instproxy_client_free(IntPtr client);

        /// <summary>
        /// The result comes back through an out pointer, which the client parses into a plist node.
        /// </summary>
        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern InstallationProxyError instproxy_browse(IntPtr client, IntPtr clientOptions, out IntPtr result);
    }
}
