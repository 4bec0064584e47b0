using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using ZALNETRO.Enums;
using ZALNETRO.Enums.RecoveryLibWrapper;
using ZALNETRO.RecoveryLib.Data;

namespace ZALNETRO.ExportLib
{
    /// <summary>
    /// Writes items of a saved scan into a folder. Media and attachments are copied as files; the
    /// other types are written in the chosen format. A cancelled token ends a call with
    /// OperationCanceledException.
    /// </summary>
    public interface IExportDataProvider
    {
        event EventHandler<ExportProgressUpdatedEventArgs> ExportProgressUpdated;

        Task ExportPhotos(ScanDescription scanDescription, long[] ids, ExportFormatType exportType, DirectoryInfo directory, CancellationToken cancellationToken);
        Task ExportVideos(ScanDescription scanDescription, long[] ids, ExportFormatType exportType, DirectoryInfo directory, CancellationToken cancellationToken);
        Task ExportContacts(ScanDescription scanDescription, long[] ids, ExportFormatType exportType, DirectoryInfo directory, CancellationToken cancellationToken);
        Task ExportEvents(ScanDescription scanDescription, long[] ids, ExportFormatType exportType, DirectoryInfo directory, CancellationToken cancellationToken);
        Task ExportNotes(ScanDescription scanDescription, long[] ids, ExportFormatType exportType, DirectoryInfo directory, CancellationToken cancellationToken);
        Task ExportBrowserHistoryEntries(ScanDescription scanDescription, long[] ids, ExportFormatType exportType, DirectoryInfo directory, CancellationToken cancellationToken);
        Task ExportCalls(ScanDescription scanDescription, long[] ids, ExportFormatType exportType, DirectoryInfo directory, CancellationToken cancellationToken);
        /// <summary>Ids are message ids (the checked messages of the conversations).</summary>
        Task ExportMessages(ScanDescription scanDescription, long[] ids, ExportFormatType exportType, DirectoryInfo directory, CancellationToken cancellationToken);
        Task ExportWhatsappConversations(ScanDescription scanDescription, long[] ids, ExportFormatType exportType, DirectoryInfo directory, CancellationToken cancellationToken);
        Task ExportKikMessages(ScanDescription scanDescription, long[] ids, ExportFormatType exportType, DirectoryInfo directory, CancellationToken cancellationToken);
        Task ExportViberMessages(ScanDescription scanDescription, long[] ids, ExportFormatType exportType, DirectoryInfo directory, CancellationToken cancellationToken);

        /// <summary>attachmentType is typeof(SmsAttachment) or typeof(WhatsappAttachment); ids are the ids of the messages holding them.</summary>
        Task ExportAttachments(Type attachmentType, ScanDescription scanDescription, long[] ids, ExportFormatType exportType, DirectoryInfo directory, CancellationToken cancellationToken);

        Task ExportRestrictionCode(string pinCode, ScanDescription scanDescription, ExportFormatType exportType, DirectoryInfo directory, CancellationToken cancellationToken);

        /// <summary>
        /// One PDF of every key's items; a key's Type is null, or the attachment type for attachments;
        /// for ScanType.RestrictionCode the id is the passcode. Returns the written file's path.
        /// </summary>
        Task<string> ExportDataToPdf(ScanDescription scanDescription, IDictionary<Tuple<ScanType, Type>, long[]> dataIds, DirectoryInfo directory, CancellationToken cancellationToken);

        void Pause();
        void Resume();
    }
}
