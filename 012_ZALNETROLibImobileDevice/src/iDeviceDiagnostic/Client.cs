/*
 * Wraps a native diagnostics relay client opened over a device and a lockdown service. Creation
 * throws an IDeviceDiagnosticErrorException on a non-success code. RestartDevice and GoodBye
 * instead turn their native code into a boolean. FreeHandle frees the native client before the
 * base cleanup.
 */
using System;
using ZALNETRO.LibImobileDevice.Common;
using ZALNETRO.LibImobileDevice.Device;
using ZALNETRO.LibImobileDevice.Lockdown;

namespace ZALNETRO.LibImobileDevice.iDeviceDiagnostic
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
            // Needs live device and service handles, and any non-success code throws.
            var result = Interop.diagnostics_relay_client_new(_device.Handle, _service.Handle, out handle);

            if (result != IDeviceDiagnosticError.Success)
            {
                throw new IDeviceDiagnosticErrorException(result);
            }

            return handle;
        }

        protected override void FreeHandle()
        {
            Interop.diagnostics_relay_client_free(Handle);

            base.FreeHandle();
        }

        /// <summary>
        /// Restarts the device.
        /// </summary>
        /// <returns><c>true</c>, if the device was restarted <c>false</c> otherwise.</returns>
       public bool RestartDevice()
        {
            // Asks the relay to restart with the wait-for-disconnect flag. Every non-success code
            // becomes false, with no exception and no code passed back.
            return Interop.diagnostics_relay_restart(Handle, DiagnosticsRelayAction.ActionFlagWaitForDisconnect) ==
                   IDeviceDiagnosticError.Success;
        }

        /// <summary>
        /// Finalizes this instance of the Diagnostics Service.
        /// </summary>
        /// <returns><c>true</c>, if this client instance was finalized, <c>false</c> otherwise.</returns>
       public bool GoodBye()
        {
            // Like RestartDevice, any failure collapses to false.
            return Interop.diagnostics_relay_goodbye(Handle) == IDeviceDiagnosticError.Success;
        }
    }
}
