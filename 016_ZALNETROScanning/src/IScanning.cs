using ZALNETRO.RecoveryLib.EventArgs;
using ZALNETRO.RecoveryLib.Data;
using System;
using System.IO;
using System.Threading.Tasks;

namespace ZALNETRO.Scanning
{
  public interface IScanning
  {
    // scan events
    event EventHandler<ScanStatusChangedEventArgs> ScanStatusChanged;
    // event is raised when new items are extracted
    event EventHandler<ItemsExtractedEventArgs> ItemsExtracted;
    // event is raised when the attachment's path for a message is updated
    event EventHandler<AttachmentRefreshedEventArgs> MessageAttachmentUpdated;
    /// <summary>
    /// Raised when a contact's profile picture is refreshed, alongside the attachment updates for
    /// messages.
    /// </summary>
    event EventHandler<RefreshContactProfilePictureEventArgs> ContactProfilePictureUpdated;

    void Init(DirectoryInfo userFolder);

    /// <summary>
    /// Returns a Guid for the started scan. Deleted items are searched unless the caller passes
    /// false.
    /// </summary>
    Guid StartScan(ScanDescription scanDescription, DirectoryInfo backupLocation, bool isIncrementalBackupActivated, bool searchForDeletedItems = true);

    Task PauseScan();

    Task ResumeScan();

    Task StopScan();

    Task CancelScan();

    Task RefreshScanDescription(ScanDescription scanDescription);

    Task<string> GetRecoveryLibraryVersion();

    Task<string> GetQueryFileVersion(string queryFilePath);

    /// <summary>
    /// Exposed separately from the scan methods so callers can reset cancellation themselves.
    /// </summary>
    void ResetCancellationToken();
  }
}
