/*
 * Wraps a native lockdown client for one device, opened with or without a handshake under a
 * caller-given label. It reads the device name and single values, pairs the host, and asks the
 * device to enter recovery. It also starts named services, which the other clients in this
 * document need. Each Start method builds a new Service bound to this client's handle. Errors
 * mostly become LockdownErrorException. Pair and EnterRecovery instead report their native code
 * through an out parameter.
 */
using ZALNETRO.LibImobileDevice.Common;
using ZALNETRO.Utils;
using System;
using ZALNETRO.LibImobileDevice.Plist;

namespace ZALNETRO.LibImobileDevice.Lockdown
{
    public class Client : EntityWithHandleBase<IntPtr>
    {
        private readonly string _label;

        /// <summary>
        /// Picks which native constructor CreateHandle calls.
        /// </summary>
        private readonly bool _withHandshake;

        /// <summary>
        /// Exposed so that a Service, or a caller holding only this client, can reach the owning
        /// device.
        /// </summary>
        public Device.Device Device { get; }

        public Client(Device.Device device, string label, bool withHandshake = false)
        {
            Device = device;
            _label = label;
            _withHandshake = withHandshake;

            Initialize();
        }

        protected override IntPtr CreateHandle()
        {
            IntPtr handle;
            // The handshake flag selects between the two native constructors, and both take the
            // same label. Any non-success code throws.
            var result = _withHandshake
            ? Interop.lockdownd_client_new_with_handshake(Device.Handle, out handle, _label)
            : Interop.lockdownd_client_new(Device.Handle, out handle, _label);

            if (result != LockdownError.Success)
            {
                throw new LockdownErrorException(result);
            }

            return handle;
        }

        protected override void FreeHandle()
        {
            Interop.lockdownd_client_free(Handle);

            base.FreeHandle();
        }

        public string GetDeviceName()
        {
            // The native call returns a UTF-8 string pointer, which is converted to a managed
            // string after the success check.
            IntPtr ptr;
            var result = Interop.lockdownd_get_device_name(Handle, out ptr);
            if (result != LockdownError.Success)
            {
                throw new LockdownErrorException(result);
            }

            return InteropHelper.PtrToStringUtf8(ptr);
        }

        /// <summary>
        /// Generic form for any service identifier. It is internal, so outside callers use the
        /// named shortcuts below.
        /// </summary>
        internal Service StartService(string identifier, bool withEscrowBag = true)
        {
            return new Service(this, identifier, withEscrowBag);
        }

        /// <summary>
        /// Every Start method creates a new Service on each call. The caller owns it and should
        /// dispose it, as DoPostNotification does with using.
        /// </summary>
        public Service StartAfcService(bool withEscrowBag = true)
        {
            return new Service(this, "com.apple.afc", withEscrowBag);
        }

        public Service StartBackupService(bool withEscrowBag = true)
        {
            return new Service(this, "com.apple.mobilebackup2", withEscrowBag);
        }

        public Service StartHouseArrestService(bool withEscrowBag = true)
        {
            return new Service(this, "com.apple.mobile.house_arrest", withEscrowBag);
        }

        public Service StartNotificationProxyService(bool withEscrowBag = true)
        {
            return new Service(this, "com.apple.mobile.notification_proxy", withEscrowBag);
        }

        public Service StartIDeviceDiagnosticService(bool withEscrowBag = true)
        {
            return new Service(this, "com.apple.mobile.diagnostics_relay", withEscrowBag);
        }

        public Service StartInstallationProxyService(bool withEscrowBag = true)
        {
            return new Service(this, "com.apple.mobile.installation_proxy", withEscrowBag);
        }

        /// <summary>
        /// Returns null when the device has no such value; other failures throw.
        /// </summary>
        public PlistNode GetValue(string domain, string key)
        {
            var result = Interop.lockdownd_get_value(this.Handle, domain, key, out var plistNodePtr);
            // MissingValue is let through, so an absent key does not throw. Only a null node
            // pointer decides the null return.
            if (result != LockdownError.Success && result != LockdownError.MissingValue)
            {
                throw new LockdownErrorException(result);
            }

            if (plistNodePtr == IntPtr.Zero)
            {
                return null;
            }

            // Parses the node with true as the second argument, unlike the false used in the house
            // arrest and installation proxy clients.
            return PlistNode.ParseFromPtr(plistNodePtr, true);
        }

        public bool Pair(out LockdownError error)
        {
            // Calls the native pair with a zero pointer as its second argument. The raw code is
            // always handed back through error.
            error = Interop.lockdownd_pair(this.Handle, IntPtr.Zero);

            if (error != LockdownError.Success)
            {
                // A pending dialog, a user denial, a passcode lock or a plain pairing failure
                // return false so the caller can retry or report it. Any other non-success code
                // throws.
                switch (error)
                {
                    case LockdownError.PairingDialogResponsePending:
                        return false;

                    case LockdownError.UserDeniedPairing:
                    case LockdownError.PasswordProtected:
                    case LockdownError.PairingFailed:
                        return false;

                    default:
                        throw new LockdownErrorException(error);
                }
            }

            return true;
        }

        public bool EnterRecovery(out LockdownError error)
        {
            // Never throws. The result is only compared with Success, and the code stays available
            // through error.
            error = Interop.lockdownd_enter_recovery(this.Handle);

            return error == LockdownError.Success;
        }
    }
}
