/*
 * Fetches recovered phone data for a given scan from a remote WCF service and returns it as tasks.
 * Every public method has the same shape: two lambdas pick the operation's Begin and End methods
 * off the channel, and these go with the call's arguments to the one channel wrapper built in the
 * constructor. The list calls expose the service's arrays as IEnumerable, and the two count calls
 * return an int. No state is kept between calls beyond that shared wrapper, and no method checks
 * its arguments or results.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ZALNETRO.Enums;
using ZALNETRO.WcfClient.Contracts;
using ZALNETRO.WcfClient.RecoveryDataServiceReference;
using Ninject.Extensions.Logging;

namespace ZALNETRO.WcfClient.Services
{
    public class RecoveryDataService : BaseService, IRecoveryDataService
    {
        #region contructrs

        /// <summary>
        /// The logger goes only to the base class. The channel wrapper is built here rather than
        /// injected, so each instance of this service owns its own wrapper for the IRecoveryData
        /// contract.
        /// </summary>
        public RecoveryDataService(ILogger logger)
            : base(logger)
        {
            _clientProxy = new Utils.WcfClientChannel<IRecoveryData>();
        }

        #endregion

        #region fields

        /// <summary>
        /// Shared by all the methods below. It is readonly, so it is set only in the constructor.
        /// </summary>
        private readonly Utils.WcfClientChannel<IRecoveryData> _clientProxy;

        #endregion

        #region methods

        #region IRecoveryDataService implementation

        public async Task<IEnumerable<Conversation>> GetConversationsAsync(ScanDescription scanDescription)
        {
            // The type arguments list the operation's input types in order, with the result type
            // last: here one ScanDescription goes in and a Conversation array comes out. The
            // lambdas select the Begin and End methods without calling them, so the wrapper
            // supplies the channel.
            var conversations = await _clientProxy.InvokeAsync<ScanDescription, Conversation[]>((channel) => channel.BeginGetConversations,
                (channel) => channel.EndGetConversations, scanDescription);

            // The array is returned as is, with no copy or null check, so whatever the wrapper
            // yields reaches the caller unchanged.
            return conversations;
        }

        public async Task<IEnumerable<Message>> GetMessagesAsync(ScanDescription scanDescription, long conversationId)
        {
            // With two inputs the type arguments grow to ScanDescription, long, Message[].
            // scanDescription and conversationId are passed in the order those type arguments name
            // them.
            var messages = await _clientProxy.InvokeAsync<ScanDescription, long, Message[]>((channel) => channel.BeginGetMessages,
                (channel) => channel.EndGetMessages, scanDescription, conversationId);

            return messages;
        }

        /// <summary>
        /// This method is not marked async and returns the wrapper's task directly. An exception
        /// thrown synchronously by InvokeAsync therefore surfaces at this call rather than inside
        /// the returned task.
        /// </summary>
        public Task<int> GetMessagesCountAsync(ScanDescription scanDescription, long conversationId)
        {
            return _clientProxy.InvokeAsync<ScanDescription, long, int>(
                (channel) => channel.BeginGetMessagesCount,
                (channel) => channel.EndGetMessagesCount,
                scanDescription,
                conversationId);
        }

        public async Task<IEnumerable<WhatsappConversation>> GetWhatsappConversationsAsync(ScanDescription scanDescription)
        {
            // Same pattern as GetConversationsAsync, but it uses the WhatsApp-specific operation
            // pair and result type.
            var chats = await _clientProxy.InvokeAsync<ScanDescription, WhatsappConversation[]>(
                (channel) => channel.BeginGetWhatsappConversations,
                (channel) => channel.EndGetWhatsappConversations,
                scanDescription);

            return chats;
        }

        public async Task<IEnumerable<WhatsappMessage>> GetWhatsappMessagesAsync(ScanDescription scanDescription, long conversationId)
        {
            var messages = await _clientProxy.InvokeAsync<ScanDescription, long, WhatsappMessage[]>(
                (channel) => channel.BeginGetWhatsappMessages,
                (channel) => channel.EndGetWhatsappMessages,
                scanDescription,
                conversationId);

            return messages;
        }

        /// <summary>
        /// Like GetMessagesCountAsync, this returns the wrapper's task directly, with the same
        /// synchronous-exception behaviour.
        /// </summary>
        public Task<int> GetWhatsappMessagesCountAsync(ScanDescription scanDescription, long conversationId)
        {
            return _clientProxy.InvokeAsync<ScanDescription, long, int>(
                (channel) => channel.BeginGetWhatsappMessagesCount,
                (channel) => channel.EndGetWhatsappMessagesCount,
                scanDescription,
                conversationId);
        }

        /// <summary>
        /// Contacts, events, photos, videos, calls, notes and browser history below each take only
        /// the scan description. They differ only in the operation pair and the element type.
        /// </summary>
        public async Task<IEnumerable<Contact>> GetContactsAsync(ScanDescription scanDescription)
        {
            var items = await _clientProxy.InvokeAsync<ScanDescription, Contact[]>(
                (channel) => channel.BeginGetContacts,
                (channel) => channel.EndGetContacts,
                scanDescription);

            return items;
        }

        public async Task<IEnumerable<Event>> GetEventsAsync(ScanDescription scanDescription)
        {
            var items = await _clientProxy.InvokeAsync<ScanDescription, Event[]>(
                (channel) => channel.BeginGetEvents,
                (channel) => channel.EndGetEvents,
                scanDescription);

            return items;
        }

        public async Task<IEnumerable<Photo>> GetPhotosAsync(ScanDescription scanDescription)
        {
            var items = await _clientProxy.InvokeAsync<ScanDescription, Photo[]>(
                (channel) => channel.BeginGetPhotos,
                (channel) => channel.EndGetPhotos,
                scanDescription);

            return items;
        }

        public async Task<IEnumerable<Video>> GetVideosAsync(ScanDescription scanDescription)
        {
            var items = await _clientProxy.InvokeAsync<ScanDescription, Video[]>(
                (channel) => channel.BeginGetVideos,
                (channel) => channel.EndGetVideos,
                scanDescription);

            return items;
        }

        public async Task<IEnumerable<Call>> GetCallsAsync(ScanDescription scanDescription)
        {
            var items = await _clientProxy.InvokeAsync<ScanDescription, Call[]>(
                (channel) => channel.BeginGetCalls,
                (channel) => channel.EndGetCalls,
                scanDescription);

            return items;
        }

        public async Task<IEnumerable<Note>> GetNotesAsync(ScanDescription scanDescription)
        {
            var items = await _clientProxy.InvokeAsync<ScanDescription, Note[]>(
                (channel) => channel.BeginGetNotes,
                (channel) => channel.EndGetNotes,
                scanDescription);

            return items;
        }

        /// <summary>
        /// Browser history is fetched through the operations named Internet and comes back as
        /// BrowserHistoryEntry items.
        /// </summary>
        public async Task<IEnumerable<BrowserHistoryEntry>> GetInternetAsync(ScanDescription scanDescription)
        {
            var items = await _clientProxy.InvokeAsync<ScanDescription, BrowserHistoryEntry[]>(
                (channel) => channel.BeginGetInternet,
                (channel) => channel.EndGetInternet,
                scanDescription);

            return items;
        }

        public async Task<IEnumerable<File>> GetFilesAsync(ScanDescription scanDescription, ContentType fileType)
        {
            // The ContentType value is forwarded as a second argument, so one operation pair
            // serves every file type. File resolves through the imported namespaces; System.IO is
            // not imported.
            var items = await _clientProxy.InvokeAsync<ScanDescription, ContentType, File[]>(
                (channel) => channel.BeginGetFiles,
                (channel) => channel.EndGetFiles,
                scanDescription,
                fileType);

            return items;
        }

        #endregion

        #endregion
    }
}
