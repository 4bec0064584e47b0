/*
 * Forwards restore requests for a scanned device to a remote IRestoreData service over WCF. Each
 * method hands the matching Begin/End operation pair and its arguments to one shared
 * WcfClientChannel and returns the Task that call yields. Id collections are copied into arrays
 * before the request is made. No result is read back except the bool from the recovery-app check.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZALNETRO.Enums;
using ZALNETRO.WcfClient.Contracts;
using ZALNETRO.WcfClient.RecoveryDataServiceReference;
using ZALNETRO.WcfClient.Utils;
using Ninject.Extensions.Logging;

namespace ZALNETRO.WcfClient.Services
{
    public class RestoreDataService : BaseService, IRestoreDataService
    {
        /// <summary>
        /// Created once in the constructor and reused by every method, so all restore calls from
        /// this instance go through the same channel wrapper.
        /// </summary>
        private readonly WcfClientChannel<IRestoreData> _clientProxy;

        public RestoreDataService(ILogger logger) : base(logger)
        {
            _clientProxy = new WcfClientChannel<IRestoreData>();
        }

        /// <summary>
        /// The explicit type arguments tell InvokeAsync the two argument types and that the End
        /// call yields a bool, which becomes the task's result.
        /// </summary>
        public Task<bool> CheckRecoveryAppInstalled(DeviceType deviceType, string deviceUdid)
        {
            return _clientProxy.InvokeAsync<DeviceType, string, bool>(channel => channel.BeginCheckRecoveryAppInstalled,
                                            channel => channel.EndCheckRecoveryAppInstalled,
                                            deviceType, deviceUdid);
        }

        /// <summary>
        /// ToArray runs when this method is called, so a lazy sequence is enumerated here exactly
        /// once, and a null collection throws before any request is sent. Conversation ids and
        /// message ids travel as two separate arrays, in that order.
        /// </summary>
        public Task RestoreConversationAsync(ScanDescription scanDescription, IEnumerable<long> conversationIds, IEnumerable<long> messageIds)
        {
            return _clientProxy.InvokeAsync(channel => channel.BeginRestoreConversations,
                                            channel => channel.EndRestoreConversations,
                                            scanDescription, conversationIds.ToArray(), messageIds.ToArray());
        }

        /// <summary>
        /// Works the same way as the plain conversation restore, but targets the WhatsApp operation
        /// pair with its own conversation and message id arrays.
        /// </summary>
        public Task RestoreWhatsappConversationAsync(ScanDescription scanDescription, IEnumerable<long> whatsappConversationIds, IEnumerable<long> whatsappMessageIds)
        {
            return _clientProxy.InvokeAsync(channel => channel.BeginRestoreWhatsappConversations,
                                            channel => channel.EndRestoreWhatsappConversations,
                                            scanDescription, whatsappConversationIds.ToArray(), whatsappMessageIds.ToArray());
        }

        /// <summary>
        /// Contacts, events, calls and notes all follow this shape: the scan description plus a
        /// single id array built from the list.
        /// </summary>
        public Task RestoreContactsAsync(ScanDescription scanDescription, IList<long> contactIds)
        {
            return _clientProxy.InvokeAsync(channel => channel.BeginRestoreContacts,
                                            channel => channel.EndRestoreContacts,
                                            scanDescription, contactIds.ToArray());
        }
        
        public Task RestoreEventsAsync(ScanDescription scanDescription, IList<long> eventIds)
        {
            return _clientProxy.InvokeAsync(channel => channel.BeginRestoreEvents,
                                            channel => channel.EndRestoreEvents,
                                            scanDescription, eventIds.ToArray());
        }

        public Task RestoreCallsAsync(ScanDescription scanDescription, IList<long> callIds)
        {
            return _clientProxy.InvokeAsync(channel => channel.BeginRestoreCalls,
                                            channel => channel.EndRestoreCalls,
                                            scanDescription, callIds.ToArray());
        }

        public Task RestoreNotesAsync(ScanDescription scanDescription, IList<long> noteIds)
        {
            return _clientProxy.InvokeAsync(channel => channel.BeginRestoreNotes,
                                            channel => channel.EndRestoreNotes,
                                            scanDescription, noteIds.ToArray());
        }
    }
}
