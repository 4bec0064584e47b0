namespace ZALNETRO.WcfClient.Contracts
{
    using ZALNETRO.WcfClient.RecoveryDataServiceReference;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading;
    using System.Threading.Tasks;
    using ZALNETRO.Enums;
    
    /// <summary>
    /// Defines data export actions
    /// </summary>
    public interface IExportDataService
    {
        /// <summary>
        /// Exports conversation
        /// </summary>
        /// <param name="scanDescription">Instance of <see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/></param>
        /// <param name="conversationIds">Conversation's ids to export</param>
        /// <param name="messageIds">Message's ids to export</param>
        /// <param name="exportType">Export type to export to <see cref="ZALNETRO.Enums.ExportFormatType"/></param>
        /// <param name="directory">Directory to export</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <exception cref="System.ServiceModel.FaultException{ExportFault}">Export error</exception>
        Task ExportConversation(ScanDescription scanDescription, long[] conversationIds, long[] messageIds, ExportFormatType exportType, DirectoryInfo directory, CancellationToken cancellationToken);

        /// <summary>
        /// Exports WhatsApp conversation
        /// </summary>
        /// <param name="scanDescription">Instance of <see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/></param>
        /// <param name="whatsappConversationIds">WhatsappConversation's ids to export</param>
        /// <param name="messageIds">WhatsappMessage's ids to export</param>
        /// <param name="exportType">Export type to export to <see cref="ZALNETRO.Enums.ExportFormatType"/></param>
        /// <param name="directory">Directory to export</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <exception cref="System.ServiceModel.FaultException{ExportFault}">Export error</exception>
        Task ExportWhatsappConversation(ScanDescription scanDescription, long[] whatsappConversationIds, long[] messageIds, ExportFormatType exportType, DirectoryInfo directory, CancellationToken cancellationToken);

        /// <summary>
        /// Exports browser's history 
        /// </summary>
        /// <param name="scanDescription">Instance of <see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/></param>
        /// <param name="bheIds">BrowserHistoryEntry's ids to export</param>
        /// <param name="exportType">Export type to export to <see cref="ZALNETRO.Enums.ExportFormatType"/></param>
        /// <param name="directory">Directory to export</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <exception cref="System.ServiceModel.FaultException{ExportFault}">Export error</exception>
        Task ExportBrowserHistoryEntries(ScanDescription scanDescription, long[] bheIds, ExportFormatType exportType, DirectoryInfo directory, CancellationToken cancellationToken);

        /// <summary>
        /// Exports contacts
        /// </summary>
        /// <param name="scanDescription">Instance of <see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/></param>
        /// <param name="contactIds">Contact's ids to export</param>
        /// <param name="exportType">Export type to export to <see cref="ZALNETRO.Enums.ExportFormatType"/></param>
        /// <param name="directory">Directory to export</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <exception cref="System.ServiceModel.FaultException{ExportFault}">Export error</exception>
        Task ExportContacts(ScanDescription scanDescription, long[] contactIds, ExportFormatType exportType, DirectoryInfo directory, CancellationToken cancellationToken);

        /// <summary>
        /// Exports events
        /// </summary>
        /// <param name="scanDescription">Instance of <see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/></param>
        /// <param name="eventIds">Event's ids to export</param>
        /// <param name="exportType">Export type to export to <see cref="ZALNETRO.Enums.ExportFormatType"/></param>
        /// <param name="directory">Directory to export</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <exception cref="System.ServiceModel.FaultException{ExportFault}">Export error</exception>
        Task ExportEvents(ScanDescription scanDescription, long[] eventIds, ExportFormatType exportType, DirectoryInfo directory, CancellationToken cancellationToken);

        /// <summary>
        /// Exports calls
        /// </summary>
        /// <param name="scanDescription">Instance of <see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/></param>
        /// <param name="callIds">Call's ids to export</param>
        /// <param name="exportType">Export type to export to <see cref="ZALNETRO.Enums.ExportFormatType"/></param>
        /// <param name="directory">Directory to export</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <exception cref="System.ServiceModel.FaultException{ExportFault}">Export error</exception>
        Task ExportCalls(ScanDescription scanDescription, long[] callIds, ExportFormatType exportType, DirectoryInfo directory, CancellationToken cancellationToken);

        /// <summary>
        /// Exports notes
        /// </summary>
        /// <param name="scanDescription">Instance of <see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/></param>
        /// <param name="noteIds">Note's ids to export</param>
        /// <param name="exportType">Export type to export to <see cref="ZALNETRO.Enums.ExportFormatType"/></param>
        /// <param name="directory">Directory to export</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <exception cref="System.ServiceModel.FaultException{ExportFault}">Export error</exception>
        Task ExportNotes(ScanDescription scanDescription, long[] noteIds, ExportFormatType exportType, DirectoryInfo directory, CancellationToken cancellationToken);

        /// <summary>
        /// Exports photos
        /// </summary>
        /// <param name="scanDescription">Instance of <see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/></param>
        /// <param name="photoIds">Photo's ids to export</param>
        /// <param name="exportType">Export type to export to <see cref="ZALNETRO.Enums.ExportFormatType"/></param>
        /// <param name="directory">Directory to export</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <exception cref="System.ServiceModel.FaultException{ExportFault}">Export error</exception>
        Task ExportPhotos(ScanDescription scanDescription, long[] photoIds, ExportFormatType exportType, DirectoryInfo directory, CancellationToken cancellationToken);

        /// <summary>
        /// Exports movies
        /// </summary>
        /// <param name="scanDescription">Instance of <see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/></param>
        /// <param name="videoIds">Video's ids to export</param>
        /// <param name="exportType">Export type to export to <see cref="ZALNETRO.Enums.ExportFormatType"/></param>
        /// <param name="directory">Directory to export</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <exception cref="System.ServiceModel.FaultException{ExportFault}">Export error</exception>
        Task ExportVideos(ScanDescription scanDescription, long[] videoIds, ExportFormatType exportType, DirectoryInfo directory, CancellationToken cancellationToken);

        /// <summary>
        /// Exports selection to PDF
        /// </summary>
        /// <param name="scanDescription">Instance of <see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/></param>
        /// <param name="dataIds">Lists of data ids to export</param>
        /// <param name="messageIds">Message ids to export</param>
        /// <param name="whatsappMessageIds">WhatsappMessage ids to export</param>
        /// <param name="directory">Directory to export</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <exception cref="System.ServiceModel.FaultException{ExportFault}">Export error</exception>
        Task ExportDataToPdf(ScanDescription scanDescription, Dictionary<ZALNETRO.Enums.RecoveryLibWrapper.ScanType, long[]> dataIds, long[] messageIds, long[] whatsappMessageIds, DirectoryInfo directory, CancellationToken cancellationToken);

        /// <summary>
        /// Exports notes from android SD card image
        /// </summary>
        /// <param name="scanDescription">Instance of <see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/></param>
        /// <param name="noteIds">Note's ids to export</param>
        /// <param name="directory">Directory to export</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <exception cref="System.ServiceModel.FaultException{ExportFault}">Export error</exception>
        Task ExportFromSDCard(ScanDescription scanDescription, long[] noteIds, DirectoryInfo directory, CancellationToken cancellationToken);
    }
}
