/*
 * Wraps a native notification proxy client opened over a device and a lockdown service. It posts
 * notifications, subscribes to a list of them and registers a callback for incoming ones. The
 * registered delegate is kept in a field so it is not collected while native code holds it.
 * DoPostNotification is a one-shot helper that opens a lockdown client, a service and a proxy
 * client, posts once and disposes them in reverse order.
 */
using ZALNETRO.LibImobileDevice.Device;
using ZALNETRO.LibImobileDevice.Lockdown;
using ZALNETRO.LibImobileDevice.Common;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ZALNETRO.LibImobileDevice.NotificationProxy.Callbacks;

namespace ZALNETRO.LibImobileDevice.NotificationProxy
{
    public class Client : EntityWithHandleBase<IntPtr>
    {
        private readonly Device.Device _device;

        private readonly Service _service;

        // Keeps the delegate alive while native code may still call it.
        private NotificationProxyNotifyCallback _callback;

        public Client(Device.Device device, Service service)
        {
            _device = device;
            _service = service;

            Initialize();
        }

        protected override IntPtr CreateHandle()
        {
            IntPtr handle;
            var result = Interop.np_client_new(_device.Handle, _service.Handle, out handle);

            if (result != NotificationProxyError.Success)
            {
                throw new NotificationProxyErrorException(result);
            }

            return handle;
        }

        protected override void FreeHandle()
        {
            Interop.np_client_free(this.Handle);

            base.FreeHandle();
        }

        public void PostNotification(string notification)
        {
            var result = Interop.np_post_notification(this.Handle, notification);

            if (result != NotificationProxyError.Success)
            {
                throw new NotificationProxyErrorException(result);
            }
        }

        public void SetNotifyCallback(NotificationProxyNotifyCallback callback, IntPtr userData)
        {
            // Stored before the native call, so the delegate is held even when registration then
            // fails and throws.
            _callback = callback;
            var result = Interop.np_set_notify_callback(this.Handle, callback, userData);

            if (result != NotificationProxyError.Success)
            {
                throw new NotificationProxyErrorException(result);
            }
        }

        /// <summary>
        /// The lockdown client is opened with a handshake, and the service is started without an
        /// escrow bag.
        /// </summary>
        public static void DoPostNotification(Device.Device device, string notification)
        {
            try
            {
                using (Lockdown.Client lockdownClient = new Lockdown.Client(device, "TestMobileDeviceLib", withHandshake: true))
                {
                    using (Service service = lockdownClient.StartService("com.apple.mobile.notification_proxy", false))
                    {
                        using (Client client = new Client(device, service))
                        {
                            client.PostNotification(notification);
                        }
                    }
                }
            }
            catch { }
        }

        internal void ObserveNotifications(List<string> notifications)
        {
            // One pointer slot per name plus one for a terminating zero. Two names on 64-bit take
            // 3 slots, 24 bytes.
            var ptr = Marshal.AllocHGlobal(IntPtr.Size * (notifications.Count + 1));

            for (var i = 0; i < notifications.Count; i++)
            {
                // Each name is copied to its own unmanaged ANSI buffer, whose address goes into
                // the array.
                var strPtr = Marshal.StringToHGlobalAnsi(notifications[i]);
                Marshal.WriteIntPtr(ptr, i * IntPtr.Size, strPtr);
            }

            // The zero pointer ends the array, since only the pointer is passed to the native
            // call.
            Marshal.WriteIntPtr(ptr, (notifications.Count) * IntPtr.Size, IntPtr.Zero);

            var retVal = Interop.np_observe_notifications(Handle, ptr);

            // The strings are freed after the call whatever it returned, and before any exception
            // is thrown.
            for (var i = 0; i < notifications.Count; i++)
            {
                var strPtr = Marshal.ReadIntPtr(ptr, i * IntPtr.Size);
                Marshal.FreeHGlobal(strPtr);
            }

            // The array itself is released last, after its entries have been read back to free the
            // strings.
            Marshal.FreeHGlobal(ptr);

            if (retVal != NotificationProxyError.Success)
            {
                throw new NotificationProxyErrorException(retVal);
            }
        }
    }
}
