namespace ZALNETRO.WcfClient.Contracts
{
    using ZALNETRO.WcfClient.RecoveryDataServiceReference;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using ZALNETRO.Enums;

    /// <summary>
    /// Define data restore action
    /// </summary>
    public interface IRestoreDataService
    {
        /// <summary>
        /// Check if app has been installed on the device, represented by it's UDID, based on device type <see cref="ZALNETRO.Enums.DeviceType"/>
        /// </summary>
        /// <param name="deviceType">Device's type <see cref="ZALNETRO.Enums.DeviceType"/></param>
        /// <param name="deviceUdid">Device's UDID</param>
        /// <returns>Returns true if app has been installed and false otherwise</returns>
        Task<bool> CheckRecoveryAppInstalled(DeviceType deviceType, string deviceUdid);

        /// <summary>
        /// Restores conversation to iDevice
        /// </summary>
        /// <param name="scanDescription">Instance of scan description <see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/></param>
        /// <param name="conversationIds">Lists of conversation identifiers <see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.Conversation"/> to restore </param>
        /// <param name="messageIds">Lists of message identifiers <see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.Message"/> to restore </param>
        Task RestoreConversationAsync(ScanDescription scanDescription, IEnumerable<long> conversationIds, IEnumerable<long> messageIds);

        /// <summary>
        /// Restores WhatsApp conversation to iDevice
        /// </summary>
        /// <param name="scanDescription">Instance of scan description <see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/></param>
        /// <param name="whatsappConversationIds">Lists of WhatsApp conversation identifiers <see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.WhatsappConversation"/> to restore </param>
        /// <param name="whatsappMessageIds">Lists of WhatsApp message identifiers <see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.WhatsappMessage"/> to restore </param>
        Task RestoreWhatsappConversationAsync(ScanDescription scanDescription, IEnumerable<long> whatsappConversationIds, IEnumerable<long> whatsappMessageIds);

        /// <summary>
        /// Restores contacts to iDevice
        /// </summary>
        /// <param name="scanDescription">Instance of scan description <see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/></param>
        /// <param name="contactIds">Lists of contact identifiers <see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.Contact"/> to restore </param>
        Task RestoreContactsAsync(ScanDescription scanDescription, IList<long> contactIds);

        /// <summary>
        /// Restores events to iDevice
        /// </summary>
        /// <param name="scanDescription">Instance of scan description <see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/></param>
        /// <param name="eventIds">Lists of event identifiers <see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.Event"/> to restore </param>
        Task RestoreEventsAsync(ScanDescription scanDescription, IList<long> eventIds);

        /// <summary>
        /// Restores calls to iDevice
        /// </summary>
        /// <param name="scanDescription">Instance of scan description <see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/></param>
        /// <param name="callIds">Lists of call identifiers <see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.Call"/> to restore </param>
        Task RestoreCallsAsync(ScanDescription scanDescription, IList<long> callIds);

        /// <summary>
        /// Restores notes to iDevice
        /// </summary>
        /// <param name="scanDescription">Instance of scan description <see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.ScanDescription"/></param>
        /// <param name="noteIds">Lists of note identifiers <see cref="ZALNETRO.WcfClient.RecoveryDataServiceReference.Note"/> to restore </param>
        Task RestoreNotesAsync(ScanDescription scanDescription, IList<long> noteIds);
    }
}
