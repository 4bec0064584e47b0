/*
 * Wraps a native house_arrest client opened over a device handle and a started lockdown service.
 * SendRequest and SendCommand both send first and then read the reply through GetResult. Each
 * successful call therefore returns one dictionary, and each failure throws. A non-success native
 * code becomes a HouseArrestErrorException carrying that code. A reply that parses to anything
 * other than a dictionary becomes one carrying PlistError.
 */
using ZALNETRO.LibImobileDevice.Device;
using ZALNETRO.LibImobileDevice.Common;
using System;
using ZALNETRO.LibImobileDevice.Lockdown;
using ZALNETRO.LibImobileDevice.Plist;

namespace ZALNETRO.LibImobileDevice.HouseArrest
{
    public class Client : EntityWithHandleBase<IntPtr>
    {
        private readonly Device.Device _device;

        private readonly Service _service;

        public Client(Device.Device device, Service service)
        {
            _device = device;
            _service = service;

            Initialize();
        }

        protected override IntPtr CreateHandle()
        {
            IntPtr handle;
            // Needs the live handles of both the device and the service, so neither may be
            // disposed before this client is created.
            var result = Interop.house_arrest_client_new(_device.Handle, _service.Handle, out handle);

            if (result != HouseArrestError.Success)
            {
                throw new HouseArrestErrorException(result);
            }

            return handle;
        }

        protected override void FreeHandle()
        {
            Interop.house_arrest_client_free(Handle);

            base.FreeHandle();
        }

        public PlistDict SendRequest(PlistDict dict)
        {
            // Sends the dictionary's native node as is. The reply is read by GetResult only if the
            // send succeeded.
            var error = Interop.house_arrest_send_request(Handle, dict.NodePtr);

            if (error != HouseArrestError.Success)
            {
                throw new HouseArrestErrorException(error);
            }

            return GetResult();
        }

        public PlistDict SendCommand(string command, string appId)
        {
            // Sends a named command for an app id in place of a hand-built dictionary. The reply
            // comes back the same way as in SendRequest.
            var error = Interop.house_arrest_send_command(Handle, command, appId);
            if (error != HouseArrestError.Success)
            {
                throw new HouseArrestErrorException(error);
            }

            return GetResult();
        }

        /// <summary>
        /// Shared tail of both send methods: it fetches the pending reply and accepts it only as a
        /// dictionary.
        /// </summary>
        private PlistDict GetResult()
        {
            var resultPtr = IntPtr.Zero;
            var error = Interop.house_arrest_get_result(Handle, out resultPtr);

            if (error != HouseArrestError.Success)
            {
                throw new HouseArrestErrorException(error);
            }

            // The native result pointer is parsed into a managed node, with false passed as the
            // second argument.
            var dict = PlistNode.ParseFromPtr(resultPtr, false);

            // Checks the parsed node's type so that a non-dictionary reply becomes an error
            // instead of an invalid cast.
            if (dict.NodeType == PlistNodeType.Dict)
            {
                return (PlistDict) dict;
            }
            else
            {
                throw new HouseArrestErrorException("house_arrest_get_result return value is not a dictionary.",
                    HouseArrestError.PlistError);
            }
        }
    }
}
