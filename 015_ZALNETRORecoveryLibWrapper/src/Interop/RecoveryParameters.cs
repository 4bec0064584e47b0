/*
 * Describes one recovery run as a struct laid out for passing to native code. It carries the
 * backup, output, signature, query, log and default paths, plus the device details, the log level
 * and a row count. Path and app-name strings marshal as wide UTF-16 pointers. OS version, model
 * and device ID marshal as narrow ANSI pointers, so the native side must read each field with the
 * matching character width.
 */
using System.Runtime.InteropServices;
using ZALNETRO.Enums.RecoveryLibWrapper;

namespace ZALNETRO.RecoveryLibWrapper.Interop
{
    public struct RecoveryParameters
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string BackupPath;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string OutDBPath;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string SignaturesFilePath;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string QueryFilePath;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string LogFilePath;

        public DeviceOS DeviceOS;

        [MarshalAs(UnmanagedType.LPStr)]
        public string DeviceOSVersion;

        [MarshalAs(UnmanagedType.LPStr)]
        public string ModelName;

        [MarshalAs(UnmanagedType.LPStr)]
        public string DeviceID;

        public LogPriority LogLevel;

        /// <summary>
        /// With no MarshalAs attribute, a bool field marshals as a four-byte Win32 BOOL, not a
        /// single byte.
        /// </summary>
        public bool IsRecoveryFromDevice;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string AppName;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string DefaultPath;

        /// <summary>
        /// Forced to an eight-byte integer on every platform.
        /// </summary>
        [MarshalAs(UnmanagedType.I8)]
        public long InsertionRowCount;

        /// <summary>
        /// Parameter names are those the scan passes by name; the legacy library passes the same
        /// values by position (isRecoveryFromDevice, defaultPath, insertionRowCount last).
        /// </summary>
        public RecoveryParameters(string backupPath, string signaturesFilePath, string queryFilePath,
                                  string logFilePath, DeviceOS m_os, string m_os_version, string m_modelname,
                                  string m_deviceId, LogPriority m_priority, bool m_check_base_version, string m_output_dir, long m_handlerout_maxtimeout)
        {
            BackupPath = backupPath;
            // OutDBPath and AppName are not constructor inputs: they start as empty strings, and
            // any caller that needs them sets them after construction.
            OutDBPath = string.Empty;
            SignaturesFilePath = signaturesFilePath;
            QueryFilePath = queryFilePath;
            LogFilePath = logFilePath;
            DeviceOS = m_os;
            DeviceOSVersion = m_os_version;
            ModelName = m_modelname;
            DeviceID = m_deviceId;
            LogLevel = m_priority;
            IsRecoveryFromDevice = m_check_base_version;
            AppName = string.Empty;
            DefaultPath = m_output_dir;
            InsertionRowCount = m_handlerout_maxtimeout;
        }
    }
}
