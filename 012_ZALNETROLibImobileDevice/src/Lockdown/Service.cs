/*
 * Starts one named lockdown service through an existing lockdown client and holds the native
 * service descriptor as its handle. The client, identifier and escrow flag are stored before
 * Initialize. CreateHandle then starts the service with or without an escrow bag. FreeHandle frees
 * the descriptor. Descriptor reads the descriptor's fields back into a managed struct.
 */
using ZALNETRO.LibImobileDevice.Common;
using System;
using System.Runtime.InteropServices;

namespace ZALNETRO.LibImobileDevice.Lockdown
{
    public class Service : EntityWithHandleBase<IntPtr>
    {
        private readonly string _identifier;

        private readonly bool _withEscrowBag;

        public Client LockdownClient { get; }

        public Service(Client lockdownClient, string identifier, bool withEscrowBag = true)
        {
            this.LockdownClient = lockdownClient;
            _identifier = identifier;
            _withEscrowBag = withEscrowBag;

            this.Initialize();
        }

        protected override IntPtr CreateHandle()
        {
            IntPtr handle;
            // The escrow flag picks the native start call, and any non-success code throws a
            // LockdownErrorException.
            var result = _withEscrowBag
                ? Interop.lockdownd_start_service_with_escrow_bag(LockdownClient.Handle, _identifier, out handle)
                : Interop.lockdownd_start_service(LockdownClient.Handle, _identifier, out handle);

            if (result != LockdownError.Success)
            {
                throw new LockdownErrorException(result);
            }

            return handle;
        }

        protected override void FreeHandle()
        {
            // Only the descriptor is freed here. The lockdown client stays owned by whoever
            // created it.
            Interop.lockdownd_service_descriptor_free(this.Handle);

            base.FreeHandle();
        }

        public ServiceDescriptor Descriptor
        {
            get
            {
                // A zero handle yields a default struct instead of reading from a null pointer.
                if (this.Handle == IntPtr.Zero)
                {
                    return default(ServiceDescriptor);
                }

                // Each access marshals a fresh copy of the native struct, so later native changes
                // appear on the next read.
                return (ServiceDescriptor)Marshal.PtrToStructure(this.Handle, typeof(ServiceDescriptor));
            }
        }
    }
}
