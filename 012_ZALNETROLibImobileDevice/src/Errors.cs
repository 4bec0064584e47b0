// Native result codes and node types; values from the public headers of libimobiledevice 1.3.0
// and libplist 2.2.0.
namespace ZALNETRO.LibImobileDevice.Device
{
    /// <summary>
    /// Values must equal the native codes, gaps included (there is no -5), so never renumber or
    /// fill gaps.
    /// </summary>
    public enum DeviceError { Success = 0, InvalidArg = -1, UnknownError = -2, NoDevice = -3, NotEnoughData = -4, SslError = -6, Timeout = -7 }
}

namespace ZALNETRO.LibImobileDevice.Lockdown
{
    public enum LockdownError
    {
        Success = 0, InvalidArg = -1, InvalidConf = -2, PlistError = -3, PairingFailed = -4, SslError = -5, DictError = -6,
        ReceiveTimeout = -7, MuxError = -8, NoRunningSession = -9, InvalidResponse = -10, MissingKey = -11, MissingValue = -12,
        GetProhibited = -13, SetProhibited = -14, RemoveProhibited = -15, ImmutableValue = -16, PasswordProtected = -17,
        UserDeniedPairing = -18, PairingDialogResponsePending = -19, MissingHostId = -20, InvalidHostId = -21, SessionActive = -22,
        SessionInactive = -23, MissingSessionId = -24, InvalidSessionId = -25, MissingService = -26, InvalidService = -27,
        ServiceLimit = -28, MissingPairRecord = -29, SavePairRecordFailed = -30, InvalidPairRecord = -31,
        InvalidActivationRecord = -32, MissingActivationRecord = -33, ServiceProhibited = -34, EscrowLocked = -35,
        PairingProhibitedOverThisConnection = -36, FmipProtected = -37, McProtected = -38, McChallengeRequired = -39,
        /// <summary>
        /// -256 is the catch-all code here and in several enums below.
        /// </summary>
        UnknownError = -256
    }
}

namespace ZALNETRO.LibImobileDevice.Afc
{
    public enum AfcError
    {
        /// <summary>
        /// Unlike the other enums these codes are positive, and 24 to 29 are unused.
        /// </summary>
        Success = 0, UnknownError = 1, OpHeaderInvalid = 2, NoResources = 3, ReadError = 4, WriteError = 5, UnknownPacketType = 6,
        InvalidArg = 7, ObjectNotFound = 8, ObjectIsDir = 9, PermDenied = 10, ServiceNotConnected = 11, OpTimeout = 12,
        TooMuchData = 13, EndOfData = 14, OpNotSupported = 15, ObjectExists = 16, ObjectBusy = 17, NoSpaceLeft = 18,
        OpWouldBlock = 19, IoError = 20, OpInterrupted = 21, OpInProgress = 22, InternalError = 23, MuxError = 30, NoMem = 31,
        NotEnoughData = 32, DirNotEmpty = 33
    }
}

namespace ZALNETRO.LibImobileDevice.Backup
{
    public enum BackupError
    {
        /// <summary>
        /// ReceiveTimeout (-5) is the code Client.ReceiveMessage turns into a null result instead
        /// of an exception.
        /// </summary>
        Success = 0, InvalidArg = -1, PlistError = -2, MuxError = -3, SslError = -4, ReceiveTimeout = -5, BadVersion = -6,
        ReplyNotOk = -7, NoCommonVersion = -8, UnknownError = -256
    }
}

namespace ZALNETRO.LibImobileDevice.HouseArrest
{
    public enum HouseArrestError { Success = 0, InvalidArg = -1, PlistError = -2, ConnFailed = -3, InvalidMode = -4, UnknownError = -256 }
}

namespace ZALNETRO.LibImobileDevice.InstallationProxy
{
    /// <summary>
    /// Only two codes are named; any other native value cast to this type stays an unnamed number.
    /// </summary>
    public enum InstallationProxyError { Success = 0, INSTPROXY_E_PLIST_ERROR = -2 }
}

namespace ZALNETRO.LibImobileDevice.NotificationProxy
{
    public enum NotificationProxyError { Success = 0, InvalidArg = -1, PlistError = -2, ConnFailed = -3, UnknownError = -256 }
}

namespace ZALNETRO.LibImobileDevice.NotificationProxy.Callbacks
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Cdecl must match the native caller; the delegate must stay referenced while registered, or
    /// the garbage collector may free it.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void NotificationProxyNotifyCallback(string notification, IntPtr userData);
}

namespace ZALNETRO.LibImobileDevice.iDeviceDiagnostic
{
    public enum IDeviceDiagnosticError { Success = 0, InvalidArg = -1, PlistError = -2, MuxError = -3, UnknownRequest = -4, UnknownError = -256 }

    /// <summary>
    /// Powers of two, so they can be ORed; without [Flags], ToString shows a combination as a plain
    /// number.
    /// </summary>
    public enum DiagnosticsRelayAction { ActionFlagWaitForDisconnect = 2, DisplayPass = 4, DisplayFail = 8 }
}

namespace ZALNETRO.LibImobileDevice.Plist
{
    /// <summary>
    /// Order matches the native node types, with None last at 10.
    /// </summary>
    public enum PlistNodeType { Boolean = 0, Uint = 1, Real = 2, String = 3, Array = 4, Dict = 5, Date = 6, Data = 7, Key = 8, UID = 9, None = 10 }
}
