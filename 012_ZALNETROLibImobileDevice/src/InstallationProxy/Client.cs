/*
 * Wraps a native installation proxy client opened over a device and a lockdown service. Browse
 * lists what the proxy reports, using an options dictionary that GetNewClientOptionsDictionary can
 * supply. Native error codes become InstallationProxyErrorException. A null options argument is
 * rejected before any native call is made.
 */
using System;
using System.Threading;
using ZALNETRO.LibImobileDevice.Common;
using ZALNETRO.LibImobileDevice.Device;
using ZALNETRO.LibImobileDevice.Lockdown;
using ZALNETRO.LibImobileDevice.Plist;

namespace ZALNETRO.LibImobileDevice.InstallationProxy
{
    public class Client : EntityWithHandleBase<IntPtr>
    {
        private readonly Device.Device _device;

        private readonly Service _service;
        
        private static Mutex _mutex;

        public Client(Device.Device device, Service service)
        {
            _device = device;
            _service = service;

            Initialize();
        }

        protected override IntPtr CreateHandle()
        {
            IntPtr handle;
            var ret = Interop.instproxy_client_new(_device.Handle, _service.Handle, out handle);

            if (ret != InstallationProxyError.Success)
            {
                throw new InstallationProxyErrorException(ret);
            }

            return handle;
        }

        protected override void FreeHandle()
        {
            Interop.instproxy_client_free(Handle);

            base.FreeHandle();
        }
        
        /// <summary>
        /// Returns a fresh dictionary node built with CreateDict(true). The as-cast yields null if
        /// the created node is not a PlistDict.
        /// </summary>
        public PlistDict GetNewClientOptionsDictionary()
        {
            return PlistNode.CreateDict(true) as PlistDict;
        }

        public PlistNode Browse(PlistDict clientOptions)
        {
            // A null options object is reported as a plist error without reaching native code.
            if (clientOptions == null)
            {
                throw new InstallationProxyErrorException(InstallationProxyError.INSTPROXY_E_PLIST_ERROR);
            }

            PlistNode result = null;

            var node = IntPtr.Zero;
            var ret = Interop.instproxy_browse(
                Handle,
                clientOptions.NodePtr,
                out node);

            if (ret != InstallationProxyError.Success)
            {
                throw new InstallationProxyErrorException(ret);
            }

            // Parses the native result, with false passed as the second argument. Its node type is
            // not checked, so callers get a generic PlistNode.
            result = PlistNode.ParseFromPtr(node, false);

            return result;
        }
    }
}
