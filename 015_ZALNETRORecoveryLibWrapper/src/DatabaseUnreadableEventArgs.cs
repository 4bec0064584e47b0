/*
 * Carries the scan type, backup source and exception message of an unreadable database to event
 * handlers; the constructor sets all three, and private setters keep them fixed afterwards.
 */
using System;
using ZALNETRO.Enums;
using ZALNETRO.Enums.RecoveryLibWrapper;

namespace ZALNETRO.RecoveryLibWrapper
{



    /// <summary>
    /// used to pass Exception message from error
    /// </summary>
    public class DatabaseUnreadableEventArgs : EventArgs
    {
        public ScanType ScanType { get; private set; }
        public BackupSource BackupSource { get; private set; }
        public String ExceptionMessage { get; private set; }

        /// <summary>
        /// Stores each argument as given, with no null or range checks.
        /// </summary>
        public DatabaseUnreadableEventArgs(ScanType scanType,BackupSource backupSource, String exceptionMessage)
        {
            ScanType = scanType;
            BackupSource = backupSource;
            ExceptionMessage = exceptionMessage;
        }
    }
}
