/*
 * An AFC session handle, built either from a device plus a started service or from a house arrest
 * client, and then used to list and create directories. CreateHandle chooses the route from the
 * fields the constructor set, and FreeHandle releases the native client. AfcFile passes this
 * client's handle into every file call it makes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ZALNETRO.LibImobileDevice.Common;
using ZALNETRO.LibImobileDevice.Device;
using ZALNETRO.LibImobileDevice.HouseArrest;
using ZALNETRO.LibImobileDevice.Lockdown;
using ZALNETRO.Utils;

namespace ZALNETRO.LibImobileDevice.Afc
{
    public class Client : EntityWithHandleBase<IntPtr>
    {
        private readonly HouseArrest.Client _houseArrestClient;
        private readonly Device.Device _device;
        private readonly Service _service;

        public Client(Device.Device device, Service service)
        {
            _device = device;
            _service = service;
            Initialize();
        }

        public Client(HouseArrest.Client houseArrestClient)
        {
            _houseArrestClient = houseArrestClient;
            Initialize();
        }

        protected override IntPtr CreateHandle()
        {
            AfcError error;
            IntPtr handle;
            // The first route needs both a device and a service. A device given without a service
            // falls through to the house arrest check.
            if (_device != null && _service != null)
            {
                error = Interop.afc_client_new(_device.Handle, _service.Handle, out handle);
            }
            else if (_houseArrestClient != null)
            {
                error = Interop.afc_client_new_from_house_arrest_client(_houseArrestClient.Handle, out handle);
            }
            else
            {
                // Reached when neither route has what it needs, for example when the device
                // constructor was given a null service.
                throw new ArgumentNullException();
            }

            if (error != AfcError.Success)
            {
                throw new AfcErrorException(error);
            }

            return handle;
        }

        protected override void FreeHandle()
        {
            Interop.afc_client_free(Handle);
            base.FreeHandle();
        }

        public List<string> ListDirectory(string path)
        {
            IntPtr directoryInformationAddress;
            var error = Interop.afc_read_directory(Handle, path, out directoryInformationAddress);
            if (error != AfcError.Success)
            {
                throw new AfcErrorException(error);
            }

            var current = directoryInformationAddress;
            var list = new List<string>();
            while (true)
            {
                // The native result is a NULL-terminated array of char pointers. Each slot is read
                // as one pointer-sized value, and a zero slot ends the list.
                var pointer = (IntPtr)Marshal.PtrToStructure(current, typeof(IntPtr));
                if (pointer == IntPtr.Zero)
                {
                    break;
                }

                // Each name is copied into a managed string before the native array is freed
                // below.
                list.Add(InteropHelper.PtrToStringUtf8(pointer));
                current = current + IntPtr.Size;
            }

            // The free runs only after a successful read. If it fails, the exception discards the
            // list already built.
            error = Interop.afc_dictionary_free(directoryInformationAddress);
            if (error != AfcError.Success)
            {
                throw new AfcErrorException(error);
            }

            return list;
        }

        public void MakeDirectory(string path)
        {
            var error = Interop.afc_make_directory(Handle, path);
            if (error != AfcError.Success)
            {
                throw new AfcErrorException(error);
            }
        }
    }
}
