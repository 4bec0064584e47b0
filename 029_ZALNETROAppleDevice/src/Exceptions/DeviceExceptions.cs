using System;
using ZALNETRO.LibImobileDevice.Backup;
using ZALNETRO.LibImobileDevice.Device;
using ZALNETRO.LibImobileDevice.Lockdown;

namespace ZALNETRO.AppleDevice.Exceptions
{
    public class DeviceNoDeviceException : Exception { public DeviceNoDeviceException(string message, Exception inner = null) : base(message, inner) { } }

    public class DeviceUnknownErrorException : Exception { public DeviceUnknownErrorException(string message, Exception inner = null) : base(message, inner) { } }

    public class DeviceServiceLimitException : Exception { public DeviceServiceLimitException(string message, Exception inner = null) : base(message, inner) { } }

    public class DevicePincodeLockedException : Exception { public DevicePincodeLockedException(string message, Exception inner = null) : base(message, inner) { } }

    /// <summary>The host's pair record is missing or no longer accepted by the device.</summary>
    public class DeviceTrustCertificateException : Exception { public DeviceTrustCertificateException(string message, Exception inner = null) : base(message, inner) { } }

    /// <summary>The user answered "Don't Trust" on the device.</summary>
    public class DeviceTrustPairingException : Exception { public DeviceTrustPairingException(string message, Exception inner = null) : base(message, inner) { } }

    internal static class DeviceExceptionMapper
    {
        /// <summary>The exception callers handle for a native libimobiledevice error; any other exception as is.</summary>
        internal static Exception Map(Exception ex)
        {
            // Guarded cases stay above the bare type cases below them; a bare case placed first
            // would take every error of its type.
            switch (ex)
            {
                case DeviceErrorException d when d.Error == DeviceError.NoDevice:
                    return new DeviceNoDeviceException(d.Message, d);
                case LockdownErrorException l when l.Error == LockdownError.ServiceLimit:
                    return new DeviceServiceLimitException(l.Message, l);
                case LockdownErrorException l when l.Error == LockdownError.PasswordProtected:
                    return new DevicePincodeLockedException(l.Message, l);
                case LockdownErrorException l when l.Error == LockdownError.UserDeniedPairing:
                    return new DeviceTrustPairingException(l.Message, l);
                // A pending trust dialog is reported as a certificate failure too, not as a
                // pairing refusal.
                case LockdownErrorException l when l.Error == LockdownError.PairingFailed || l.Error == LockdownError.PairingDialogResponsePending
                    || l.Error == LockdownError.InvalidHostId || l.Error == LockdownError.MissingPairRecord || l.Error == LockdownError.InvalidPairRecord
                    || l.Error == LockdownError.SslError:
                    return new DeviceTrustCertificateException(l.Message, l);
                // The remaining native error codes all become DeviceUnknownErrorException, with
                // the original kept as the inner exception.
                case DeviceErrorException _:
                case LockdownErrorException _:
                case BackupErrorException _:
                    return new DeviceUnknownErrorException(ex.Message, ex);
                // Other exceptions, such as OperationCanceledException, are returned unchanged.
                default:
                    return ex;
            }
        }
    }
}
