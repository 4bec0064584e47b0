/*
 * Defines the event-argument types that carry data from service callbacks to subscribers, and each
 * one wraps the values passed to its constructor. Every property has a private setter except
 * DiskScanFinishedEventArgs.NumberOfFilesRecovered, so a handler can read but not replace what the
 * raiser supplied. Several types reuse service-reference types such as Device, VersionInfo,
 * LicenseData and RecoveryProgress instead of copying their fields.
 */
using ZALNETRO.WcfClient.RecoveryDataServiceReference;
using ZALNETRO.Enums;

namespace ZALNETRO.WcfClient.Contracts
{
    public class DeviceEventArgs : System.EventArgs
    {
        public Device Device { get; private set; }

        public DeviceEventArgs(Device d)
        {
            Device = d;
        }
    }

    public class AppUpdatedEventArgs : System.EventArgs
    {
        public VersionInfo VersionInfo { get; private set; }

        public AppUpdatedEventArgs(VersionInfo versionInfo)
        {
            VersionInfo = versionInfo;
        }
    }

    public class CompatibilityDbDownloadedEventArgs : System.EventArgs
    {
        public string DbPath { get; private set; }
        /// <summary>
        /// DbPath and DbFilename are kept as two separate strings, and the constructor neither
        /// combines nor checks them, so either may be null or empty as passed.
        /// </summary>
        public string DbFilename { get; private set; }

        public CompatibilityDbDownloadedEventArgs(string dbPath, string dbFilename)
        {
            DbPath = dbPath;
            DbFilename = dbFilename;
        }
    }

    public class VisibilityRequestedEventArgs : System.EventArgs
    {
        public bool IsVisible { get; private set; }

        public VisibilityRequestedEventArgs(bool isVisible)
        {
            IsVisible = isVisible;
        }
    }

    public class LicenseUpdatedEventArgs : System.EventArgs
    {
        public LicenseData License { get; private set; }

        public LicenseUpdatedEventArgs(LicenseData license)
        {
            License = license;
        }
    }

    /// <summary>
    /// EventArgs for progress indicator
    /// </summary>
    public class ProgressUpdatedEventArgs : System.EventArgs
    {
        /// <summary>
        /// Progress is a decimal here, whereas ScanStatusChangedEventArgs reports an int, and
        /// neither constructor enforces a range.
        /// </summary>
        public decimal Progress { get; private set; }

        public ProgressUpdatedEventArgs(decimal progress)
        {
            Progress = progress;
        }
    }

    public class ScanStatusChangedEventArgs : System.EventArgs
    {
        public System.Guid ScanId { get; private set; }
        public RecoveryProgress Status { get; private set; }
        public int Progress { get; private set; }
        /// <summary>
        /// This value is nullable, so a raiser may pass null when no scan type is given, and
        /// handlers must check HasValue before reading it.
        /// </summary>
        public ZALNETRO.Enums.RecoveryLibWrapper.ScanType? CurrentType { get; private set; }

        public ScanStatusChangedEventArgs(System.Guid scanId, RecoveryProgress status, int progress, ZALNETRO.Enums.RecoveryLibWrapper.ScanType? currentType)
        {
            ScanId = scanId;
            Status = status;
            Progress = progress;
            CurrentType = currentType;
        }
    }

    public class DiskScanFinishedEventArgs : System.EventArgs
    {
        /// <summary>
        /// Unlike every other property in these types, this one has a public setter, so a handler
        /// can overwrite the count after the event is raised.
        /// </summary>
        public int NumberOfFilesRecovered { get; set; }
        public bool IsCancelled { get; private set; }

        public DiskScanFinishedEventArgs(int numberOfFilesRecovered, bool isCancelled)
        {
            NumberOfFilesRecovered = numberOfFilesRecovered;
            IsCancelled = isCancelled;
        }
    }

    public class DiskScanFileRecoveredEventArgs : System.EventArgs
    {
        public File File { get; private set; }
        public ContentType Type { get; private set; }

        public DiskScanFileRecoveredEventArgs(File file, ContentType type)
        {
            File = file;
            Type = type;
        }
    }

    public class ComputeScanPerformanceEventArgs : System.EventArgs
    {
        public RecoveryProgress Status { get; private set; }
        /// <summary>
        /// Carries the same Status and nullable CurrentType pair as ScanStatusChangedEventArgs, but
        /// without the scan id and progress value.
        /// </summary>
        public ZALNETRO.Enums.RecoveryLibWrapper.ScanType? CurrentType { get; private set; }

        public ComputeScanPerformanceEventArgs(RecoveryProgress status, ZALNETRO.Enums.RecoveryLibWrapper.ScanType? currentType)
        {
            Status = status;
            CurrentType = currentType;
        }
    }
}
