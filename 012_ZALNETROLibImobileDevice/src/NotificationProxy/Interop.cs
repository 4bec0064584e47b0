using System;
using System.Runtime.InteropServices;
using ZALNETRO.LibImobileDevice.NotificationProxy.Callbacks;

namespace ZALNETRO.LibImobileDevice.NotificationProxy
{
    class Interop
    {
#if iOS
        private const string DLL = "__Internal";
#else
        private const string DLL = "lib\\imobiledevice\\libimobiledevice-1.0.dll";
#endif

        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern NotificationProxyError np_client_new(IntPtr device, IntPtr service, out IntPtr client);
        
        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern NotificationProxyError np_client_free(IntPtr client);

        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern NotificationProxyError np_post_notification(IntPtr client, [In, MarshalAs(UnmanagedType.LPStr)]string notification);

        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern NotificationProxyError np_observe_notification(IntPtr client, [In, MarshalAs(UnmanagedType.LPStr)]string notification);

        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern NotificationProxyError np_observe_notifications(IntPtr client, IntPtr notificationsPtr);
        
        [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern NotificationProxyError np_set_notify_callback(IntPtr client, [In, MarshalAs(UnmanagedType.FunctionPtr)]NotificationProxyNotifyCallback callback, IntPtr userData);
        
    }
}
