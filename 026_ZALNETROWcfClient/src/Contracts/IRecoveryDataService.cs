namespace ZALNETRO.WcfClient.Contracts
{
    using ZALNETRO.WcfClient.RecoveryDataServiceReference;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using ZALNETRO.Enums;

    /// <summary>
    /// Defines recovery data actions
    /// </summary>
    public interface IRecoveryDataService
    {
        /// <summary>
        /// Gets conversations from scan description (<see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/>)
        /// </summary>
        /// <param name="scanDescription">Instance of scan description (<see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/>)</param>
        /// <returns>Returns list of conversations (<see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.Conversation"/>)</returns>
        /// <exception cref="System.ServiceModel.FaultException{RecoveryFault}">Loading error</exception>
        Task<IEnumerable<Conversation>> GetConversationsAsync(ScanDescription scanDescription);

        /// <summary>
        /// Gets messages from scan description (<see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/>)
        /// </summary>
        /// <param name="scanDescription">Instance of scan description (<see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/>)</param>
        /// <param name="conversationId">Conversation's identifier to load messages for</param>
        /// <returns>Returns list of messages (<see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.Message"/>)</returns>
        /// <exception cref="System.ServiceModel.FaultException{RecoveryFault}">Loading error</exception>
        Task<IEnumerable<Message>> GetMessagesAsync(ScanDescription scanDescription, long conversationId);

        /// <summary>
        /// Gets messages count from scan description (<see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/>)
        /// </summary>
        /// <param name="scanDescription">Instance of scan description (<see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/>)</param>
        /// <param name="conversationId">Messages's conversation identifier to get count</param>
        /// <returns>Returns  messages count</returns>
        /// <exception cref="System.ServiceModel.FaultException{RecoveryFault}">Loading error</exception>
        Task<int> GetMessagesCountAsync(ScanDescription scanDescription, long conversationId);

        /// <summary>
        /// Gets WhatsApp conversations from scan description (<see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/>)
        /// </summary>
        /// <param name="scanDescription">Instance of scan description (<see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/>)</param>
        /// <returns>Returns list of WhatsApp conversations (<see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.WhatsappConversation"/>)</returns>
        /// <exception cref="System.ServiceModel.FaultException{RecoveryFault}">Loading error</exception>
        Task<IEnumerable<WhatsappConversation>> GetWhatsappConversationsAsync(ScanDescription scanDescription);

        /// <summary>
        /// Gets WhatsApp messages from scan description (<see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/>)
        /// </summary>
        /// <param name="scanDescription">Instance of scan description (<see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/>)</param>
        /// <param name="conversationId">WhatsappConversation's identifier to load messages for</param>
        /// <returns>Returns list of WhatsApp messages (<see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.WhatsappMessage"/>)</returns>
        /// <exception cref="System.ServiceModel.FaultException{RecoveryFault}">Loading error</exception>
        Task<IEnumerable<WhatsappMessage>> GetWhatsappMessagesAsync(ScanDescription scanDescription, long conversationId);

        /// <summary>
        /// Gets WhatsApp messages count from scan description (<see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/>)
        /// </summary>
        /// <param name="scanDescription">Instance of scan description (<see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/>)</param>
        /// <param name="conversationId">WhatsappMessage's conversation identifier to get count</param>
        /// <returns>Returns WhatsApp messages count</returns>
        /// <exception cref="System.ServiceModel.FaultException{RecoveryFault}">Loading error</exception>
        Task<int> GetWhatsappMessagesCountAsync(ScanDescription scanDescription, long conversationId);

        /// <summary>
        /// Gets contacts from scan description (<see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/>)
        /// </summary>
        /// <param name="scanDescription">Instance of scan description (<see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/>)</param>
        /// <returns>Returns list of contacts (<see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.Contact"/>)</returns>
        /// <exception cref="System.ServiceModel.FaultException{RecoveryFault}">Loading error</exception>
        Task<IEnumerable<Contact>> GetContactsAsync(ScanDescription scanDescription);

        /// <summary>
        /// Gets events from scan description (<see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/>)
        /// </summary>
        /// <param name="scanDescription">Instance of scan description (<see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/>)</param>
        /// <returns>Returns list of events (<see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.Event"/>)</returns>
        /// <exception cref="System.ServiceModel.FaultException{RecoveryFault}">Loading error</exception>
        Task<IEnumerable<Event>> GetEventsAsync(ScanDescription scanDescription);

        /// <summary>
        /// Gets photos from scan description (<see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/>)
        /// </summary>
        /// <param name="scanDescription">Instance of scan description (<see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/>)</param>
        /// <returns>Returns list of photos (<see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.Photo"/>)</returns>
        /// <exception cref="System.ServiceModel.FaultException{RecoveryFault}">Loading error</exception>
        Task<IEnumerable<Photo>> GetPhotosAsync(ScanDescription scanDescription);

        /// <summary>
        /// Gets movies from scan description (<see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/>)
        /// </summary>
        /// <param name="scanDescription">Instance of scan description (<see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/>)</param>
        /// <returns>Returns list of movies (<see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.Video"/>)</returns>
        /// <exception cref="System.ServiceModel.FaultException{RecoveryFault}">Loading error</exception>
        Task<IEnumerable<Video>> GetVideosAsync(ScanDescription scanDescription);

        /// <summary>
        /// Gets calls from scan description (<see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/>)
        /// </summary>
        /// <param name="scanDescription">Instance of scan description (<see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/>)</param>
        /// <returns>Returns list of calls (<see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.Call"/>)</returns>
        /// <exception cref="System.ServiceModel.FaultException{RecoveryFault}">Loading error</exception>
        Task<IEnumerable<Call>> GetCallsAsync(ScanDescription scanDescription);

        /// <summary>
        /// Gets notes from scan description (<see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/>)
        /// </summary>
        /// <param name="scanDescription">Instance of scan description (<see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/>)</param>
        /// <returns>Returns list of notes (<see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.Note"/>)</returns>
        /// <exception cref="System.ServiceModel.FaultException{RecoveryFault}">Loading error</exception>
        Task<IEnumerable<Note>> GetNotesAsync(ScanDescription scanDescription);

        /// <summary>
        /// Gets browser history from scan description (<see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/>)
        /// </summary>
        /// <param name="scanDescription">Instance of scan description (<see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/>)</param>
        /// <returns>Returns list of browser history (<see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.BrowserHistoryEntry"/>)</returns>
        /// <exception cref="System.ServiceModel.FaultException{RecoveryFault}">Loading error</exception>
        Task<IEnumerable<BrowserHistoryEntry>> GetInternetAsync(ScanDescription scanDescription);

        /// <summary>
        /// Gets files from scan description (<see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/>)
        /// </summary>
        /// <param name="scanDescription">Instance of scan description (<see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/>)</param>
        /// <param name="fileType">File's type to query content</param>
        /// <returns>Returns list of files (<see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.File"/>)</returns>
        /// <exception cref="System.ServiceModel.FaultException{RecoveryFault}">Loading error</exception>
        Task<IEnumerable<File>> GetFilesAsync(ScanDescription scanDescription, ContentType fileType);
    }
}
