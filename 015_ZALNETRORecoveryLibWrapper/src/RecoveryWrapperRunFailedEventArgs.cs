using System;
using ZALNETRO.Enums.RecoveryLibWrapper;

namespace ZALNETRO.RecoveryLibWrapper
{

    /// <summary>
    /// used to pass scan type, model name, OS version and Exception message from error
    /// </summary>
    public class RecoveryWrapperRunFailedEventArgs:EventArgs
    {
        /// <summary>
        /// Setters are private, so handlers see only what the constructor received and cannot alter
        /// it before other subscribers read it.
        /// </summary>
        public ScanType ScanType { get; private set; }
        public String ModelName { get; private set; }
        public String OsVersion { get; private set; }
        public String ExceptionMessage { get; private set; }

        /// <summary>
        /// Arguments are stored as given, with no null or empty check; handlers must allow for null
        /// strings.
        /// </summary>
        public RecoveryWrapperRunFailedEventArgs(ScanType scanType, String modelName, String osVersion, String exceptionMessage)
        {
            ScanType = scanType;
            ModelName = modelName;
            OsVersion = osVersion;
            ExceptionMessage = exceptionMessage;
        }

    }
}
