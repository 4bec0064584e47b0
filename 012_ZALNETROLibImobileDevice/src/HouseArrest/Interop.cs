using System;
using System.Runtime.InteropServices;

namespace ZALNETRO.LibImobileDevice.HouseArrest
{
    class Interop
    {
#if iOS
        private const string DLL = "__Internal";
#else
        private const string DLL = "lib\\imobiledevice\\libimobiledevice-1.0.dll";
#endif

        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern HouseArrestError house_arrest_client_new(IntPtr device, IntPtr service, out IntPtr client);

        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern HouseArrestError house_arrest_client_free(IntPtr client);

        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern HouseArrestError house_arrest_send_request(IntPtr client, IntPtr dict);

        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern HouseArrestError house_arrest_get_result(IntPtr client, out IntPtr dict);

        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern HouseArrestError house_arrest_send_command(IntPtr client, string command, string appid);
    }
}
