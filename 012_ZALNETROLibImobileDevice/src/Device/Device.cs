/*
 * Wraps a native device handle opened by UDID and lists the UDIDs the native library reports. The
 * constructor stores the UDID and then calls Initialize. CreateHandle passes that UDID to
 * idevice_new and throws DeviceErrorException on any non-success code. FreeHandle releases the
 * native device before the base cleanup runs. Other clients in this document take their device
 * handle from here.
 */
using ZALNETRO.LibImobileDevice.Common;
using ZALNETRO.Utils;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ZALNETRO.LibImobileDevice.Device
{
    public sealed class Device : EntityWithHandleBase<IntPtr>
    {
        public string Udid { get; }

        public Device(string udid)
        {
            Udid = udid;
            Initialize();
        }

        protected override IntPtr CreateHandle()
        {
            IntPtr handle;
            // Any code other than Success throws, so a constructed Device never ends up with an
            // unset handle.
            var result = Interop.idevice_new(out handle, Udid);

            if (result != DeviceError.Success)
            {
                throw new DeviceErrorException(result);
            }

            return handle;
        }

        protected override void FreeHandle()
        {
            // The native handle is freed before the base cleanup runs.
            Interop.idevice_free(Handle);

            base.FreeHandle();
        }

        /// <summary>
        /// Reads count pointers from the native list, one pointer width apart, decoding each as
        /// UTF-8. No device attached gives an empty list.
        /// </summary>
        public static List<string> GetDeviceList()
        {
            IntPtr devicesPtr;
            int count;

            var result = Interop.idevice_get_device_list(out devicesPtr, out count);

            if (result == DeviceError.NoDevice)
            {
                return new List<string>();
            }

            if (result != DeviceError.Success)
            {
                throw new DeviceErrorException(result);
            }

            var deviceList = new List<string>();
            
            for (var i = 0; i < count; i++)
            {
                // Reads the char pointer held in the current slot of the native array.
                var devicePtr = (IntPtr)Marshal.PtrToStructure(devicesPtr, typeof(IntPtr));

                deviceList.Add(InteropHelper.PtrToStringUtf8(devicePtr));

                // Moves on by one pointer width, so the loop works on 32- and 64-bit builds alike.
                // On 64-bit the third entry sits at offset 16.
                devicesPtr = IntPtr.Add(devicesPtr, IntPtr.Size);
            }

            return deviceList;
        }
    }
}
