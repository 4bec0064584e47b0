/*
 * Sends export requests for recovered items to an IExportData service over a duplex WCF channel.
 * The items are conversations, WhatsApp conversations, browser history, contacts, events, calls,
 * notes, photos, videos, a combined PDF and SD-card data. Every method packs its arguments into a
 * request object. It then hands the wrapper that request, the contract's Begin and End operations,
 * the CancelExportDataOperation selector and the caller's CancellationToken. The callback given to
 * the constructor is bound to the duplex channel, so the service can call back into the client.
 */
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using ZALNETRO.Enums;
using ZALNETRO.Enums.RecoveryLibWrapper;
using ZALNETRO.WcfClient.Contracts;
using ZALNETRO.WcfClient.RecoveryDataServiceReference;
using ZALNETRO.WcfClient.Utils;
using Ninject.Extensions.Logging;

namespace ZALNETRO.WcfClient.Services
{
    public class ExportDataService : BaseService, IExportDataService
    {
        /// <summary>
        /// One duplex wrapper is built once in the constructor and serves every export call made
        /// through this instance.
        /// </summary>
        private readonly DuplexWcfClientChannel<IExportData> _clientProxy;

        public ExportDataService(ILogger logger, IExportDataCallback exportDataCallback) :
            base(logger)
        {
            // The callback must be supplied at construction. The field is readonly, so it cannot
            // be swapped for a given service instance.
            _clientProxy = new DuplexWcfClientChannel<IExportData>(exportDataCallback);
        }

        /// <summary>
        /// Conversation ids go to DataIds and message ids go to AdditionalDataIds of a single
        /// request. Both arrays are forwarded unchanged, with no null or empty check here.
        /// </summary>
        public Task ExportConversation(ScanDescription scanDescription, long[] conversationIds, long[] messageIds,
            ExportFormatType exportType, DirectoryInfo directory, CancellationToken cancellationToken)
        {
            var request = new ExportWithAdditionalDataRequest()
            {
                ScanDescription = scanDescription,
                DataIds = conversationIds,
                AdditionalDataIds = messageIds,
                ExportType = exportType,
                Directory = directory
            };

            // The third selector names the operation the wrapper can invoke for cancellation,
            // paired with the token passed last.
            return _clientProxy.InvokeAsync(
                channel => channel.BeginExportConversations, 
                channel => channel.EndExportConversations, 
                channel => channel.CancelExportDataOperation, 
                request, 
                cancellationToken);
        }

        /// <summary>
        /// This has the same request shape as ExportConversation. Only the Begin and End pair
        /// differs, pointing at the WhatsApp operations.
        /// </summary>
        public Task ExportWhatsappConversation(ScanDescription scanDescription, long[] whatsappConversationIds, long[] messageIds,
            ExportFormatType exportType, DirectoryInfo directory, CancellationToken cancellationToken)
        {
            var request = new ExportWithAdditionalDataRequest()
                          {
                              ScanDescription = scanDescription,
                              DataIds = whatsappConversationIds,
                              AdditionalDataIds = messageIds,
                              ExportType = exportType,
                              Directory = directory
                          };

            return _clientProxy.InvokeAsync
            (
                channel => channel.BeginExportWhatsappConversations,
                channel => channel.EndExportWhatsappConversations,
                channel => channel.CancelExportDataOperation,
                request,
                cancellationToken
            );
        }

        /// <summary>
        /// Single-category exports from here on use ExportDataRequest, which has no
        /// AdditionalDataIds. Only the id array and the Begin and End pair vary between these
        /// methods.
        /// </summary>
        public Task ExportBrowserHistoryEntries(ScanDescription scanDescription, long[] bheIds, ExportFormatType exportType,
            DirectoryInfo directory, CancellationToken cancellationToken)
        {
            var request = new ExportDataRequest()
                          {
                              ScanDescription = scanDescription,
                              DataIds = bheIds,
                              ExportType = exportType,
                              Directory = directory
                          };

            // All methods on this class share CancelExportDataOperation. The cancel selector is
            // the same here as for every other export.
            return _clientProxy.InvokeAsync
            (
                channel => channel.BeginExportBrowserHistoryEntries,
                channel => channel.EndExportBrowserHistoryEntries,
                channel => channel.CancelExportDataOperation,
                request,
                cancellationToken
            );
        }

        /// <summary>
        /// Contacts follow the single-category pattern: the ids, format and directory are copied
        /// into the request as given.
        /// </summary>
        public Task ExportContacts(ScanDescription scanDescription, long[] contactIds, ExportFormatType exportType,
            DirectoryInfo directory, CancellationToken cancellationToken)
        {
            var request = new ExportDataRequest()
                          {
                              ScanDescription = scanDescription,
                              DataIds = contactIds,
                              ExportType = exportType,
                              Directory = directory
                          };

            return _clientProxy.InvokeAsync
            (
                channel => channel.BeginExportContacts,
                channel => channel.EndExportContacts,
                channel => channel.CancelExportDataOperation,
                request,
                cancellationToken
            );
        }

        /// <summary>
        /// Events use the same ExportDataRequest fields as contacts, sent to the events operations.
        /// </summary>
        public Task ExportEvents(ScanDescription scanDescription, long[] eventIds, ExportFormatType exportType,
            DirectoryInfo directory, CancellationToken cancellationToken)
        {
            var request = new ExportDataRequest()
                          {
                              ScanDescription = scanDescription,
                              DataIds = eventIds,
                              ExportType = exportType,
                              Directory = directory
                          };

            return _clientProxy.InvokeAsync
            (
                channel => channel.BeginExportEvents,
                channel => channel.EndExportEvents,
                channel => channel.CancelExportDataOperation,
                request,
                cancellationToken
            );
        }

        /// <summary>
        /// Call records follow the same pattern, with only the Begin and End selectors changed.
        /// </summary>
        public Task ExportCalls(ScanDescription scanDescription, long[] callIds, ExportFormatType exportType, DirectoryInfo directory, CancellationToken cancellationToken)
        {
            var request = new ExportDataRequest()
                          {
                              ScanDescription = scanDescription,
                              DataIds = callIds,
                              ExportType = exportType,
                              Directory = directory
                          };

            return _clientProxy.InvokeAsync
            (
                channel => channel.BeginExportCalls,
                channel => channel.EndExportCalls,
                channel => channel.CancelExportDataOperation,
                request,
                cancellationToken
            );
        }

        /// <summary>
        /// Notes follow the same pattern, so changing ExportDataRequest affects this method and its
        /// siblings alike.
        /// </summary>
        public Task ExportNotes(ScanDescription scanDescription, long[] noteIds, ExportFormatType exportType,
            DirectoryInfo directory, CancellationToken cancellationToken)
        {
            var request = new ExportDataRequest()
                          {
                              ScanDescription = scanDescription,
                              DataIds = noteIds,
                              ExportType = exportType,
                              Directory = directory
                          };

            return _clientProxy.InvokeAsync
            (
                channel => channel.BeginExportNotes,
                channel => channel.EndExportNotes,
                channel => channel.CancelExportDataOperation,
                request,
                cancellationToken
            );
        }

        /// <summary>
        /// Photos follow the single-category pattern.
        /// </summary>
        public Task ExportPhotos(ScanDescription scanDescription, long[] photoIds, ExportFormatType exportType,
            DirectoryInfo directory, CancellationToken cancellationToken)
        {
            var request = new ExportDataRequest()
                          {
                              ScanDescription = scanDescription,
                              DataIds = photoIds,
                              ExportType = exportType,
                              Directory = directory
                          };

            return _clientProxy.InvokeAsync
            (
                channel => channel.BeginExportPhotos,
                channel => channel.EndExportPhotos,
                channel => channel.CancelExportDataOperation,
                request,
                cancellationToken
            );
        }

        /// <summary>
        /// Videos follow the single-category pattern, like the photo export above.
        /// </summary>
        public Task ExportVideos(ScanDescription scanDescription, long[] videoIds, ExportFormatType exportType, DirectoryInfo directory,
            CancellationToken cancellationToken)
        {
            var request = new ExportDataRequest()
                          {
                              ScanDescription = scanDescription,
                              DataIds = videoIds,
                              ExportType = exportType,
                              Directory = directory
                          };

            return _clientProxy.InvokeAsync
            (
                channel => channel.BeginExportVideos,
                channel => channel.EndExportVideos,
                channel => channel.CancelExportDataOperation,
                request,
                cancellationToken
            );
        }

        /// <summary>
        /// Unlike the per-category methods, this request takes a dictionary from ScanType to id
        /// arrays, so one call can cover several categories. It also takes separate arrays for
        /// message ids and WhatsApp message ids. No ExportType is set on this request.
        /// </summary>
        public Task ExportDataToPdf(ScanDescription scanDescription, 
            System.Collections.Generic.Dictionary<ScanType, long[]> dataIds, long[] messageIds,  long[] whatsappMessageIds,
            DirectoryInfo directory, CancellationToken cancellationToken)
        {
            // The dictionary is assigned by reference, so changes the caller makes to it before
            // the request is sent would be seen by the request.
            var request = new ExportToPdfRequest()
            {
                ScanDescription = scanDescription,
                DataIds = dataIds,
                MessageIds = messageIds,
                WhatsappMessageIds = whatsappMessageIds,
                Directory = directory
            };

            return _clientProxy.InvokeAsync
            (
                channel => channel.BeginExportDataToPdf,
                channel => channel.EndExportDataToPdf,
                channel => channel.CancelExportDataOperation,
                request,
                cancellationToken
            );
        }

        /// <summary>
        /// The SD-card request carries only the scan description, ids and target directory, with no
        /// export format.
        /// </summary>
        public Task ExportFromSDCard(ScanDescription scanDescription, long[] dataIds, DirectoryInfo directory,
            CancellationToken cancellationToken)
        {
            var request = new ExportDataFromSDCardRequest()
            {
                ScanDescription = scanDescription,
                DataIds = dataIds,
                Directory = directory
            };

            // Cancellation here uses the same CancelExportDataOperation as every other export, not
            // an operation specific to the SD card.
            return _clientProxy.InvokeAsync
            (
                channel => channel.BeginExportDataFromSDCard,
                channel => channel.EndExportDataFromSDCard,
                channel => channel.CancelExportDataOperation,
                request,
                cancellationToken
            );
        }
    }
}
