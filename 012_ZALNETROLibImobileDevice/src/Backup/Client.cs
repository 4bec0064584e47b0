using System;
using ZALNETRO.LibImobileDevice.Common;
using ZALNETRO.LibImobileDevice.Lockdown;
using ZALNETRO.LibImobileDevice.Plist;
using ZALNETRO.Utils;

namespace ZALNETRO.LibImobileDevice.Backup
{
    /// <summary>
    /// Wraps a native mobilebackup2 client; the DeviceLink message loop is driven by the caller.
    /// </summary>
    public class Client : EntityWithHandleBase<IntPtr>
    {
        private readonly Device.Device _device;

        private readonly Service _service;

        public Client(Device.Device device, Service service)
        {
            _device = device;
            _service = service;

            // Both fields are assigned before Initialize because CreateHandle reads them.
            Initialize();
        }

        protected override IntPtr CreateHandle()
        {
            // Check throws on any error, so a failed creation never returns a handle.
            Check(Interop.mobilebackup2_client_new(_device.Handle, _service.Handle, out var handle));
            return handle;
        }

        protected override void FreeHandle()
        {
            // The native client is freed before the base class's own cleanup runs.
            Interop.mobilebackup2_client_free(Handle);

            base.FreeHandle();
        }

        public void VersionExchange(params double[] localVersions)
        {
            // The count is passed as a byte, so 256 versions would be sent as 0; the version the
            // device picks is discarded.
            Check(Interop.mobilebackup2_version_exchange(Handle, localVersions, (byte)localVersions.Length, out _));
        }

        public void SendRequest(string request, string targetIdentifier, string sourceIdentifier, PlistDict options)
        {
            // Null options are sent as a null pointer.
            Check(Interop.mobilebackup2_send_request(Handle, request, targetIdentifier, sourceIdentifier, options?.NodePtr ?? IntPtr.Zero));
        }

        /// <summary>
        /// Returns the message array with its DeviceLink name, or null when the device has sent
        /// nothing yet (receive timeout).
        /// </summary>
        public PlistNode ReceiveMessage(out string dlMessage)
        {
            var error = Interop.mobilebackup2_receive_message(Handle, out var msg, out var dl);
            // Set before the timeout return so the out value is null when no message came.
            dlMessage = null;
            if (error == BackupError.ReceiveTimeout)
            {
                return null;
            }

            Check(error);
            dlMessage = InteropHelper.PtrToStringUtf8(dl);
            return PlistNode.ParseFromPtr(msg, true);
        }

        public uint ReceiveRaw(byte[] buffer, uint length)
        {
            // Returns the byte count the native call reports in its out value.
            Check(Interop.mobilebackup2_receive_raw(Handle, buffer, length, out var bytes));
            return bytes;
        }

        public uint SendRaw(byte[] data, uint length)
        {
            Check(Interop.mobilebackup2_send_raw(Handle, data, length, out var bytes));
            return bytes;
        }

        public void SendStatusResponse(int statusCode, string status1, PlistNode status2)
        {
            // A null status2 is sent as a null pointer.
            Check(Interop.mobilebackup2_send_status_response(Handle, statusCode, status1, status2?.NodePtr ?? IntPtr.Zero));
        }

        private static void Check(BackupError error)
        {
            // Every other code throws, ReceiveTimeout included, except where ReceiveMessage tests
            // for it first.
            if (error != BackupError.Success)
            {
                throw new BackupErrorException(error);
            }
        }
    }
}
