using System;
using System.Runtime.InteropServices;

namespace ZALNETRO.LibImobileDevice.iDeviceDiagnostic
{
    class Interop
    {
#if iOS
        private const string DLL = "__Internal";
#else
        private const string DLL = "lib\\imobiledevice\\libimobiledevice-1.0.dll";
#endif

        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern IDeviceDiagnosticError diagnostics_relay_client_new(IntPtr device, IntPtr service, out IntPtr client);
        
        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern IDeviceDiagnosticError diagnostics_relay_client_free(IntPtr client);
        
        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern IDeviceDiagnosticError diagnostics_relay_goodbye(IntPtr client);
        
        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern IDeviceDiagnosticError diagnostics_relay_restart(IntPtr client, DiagnosticsRelayAction flags);
        
    }
}
