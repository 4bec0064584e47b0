/*
 * Declares the contract for reporting product analytics to Intercom. A session is first set up for
 * an anonymous lead or a registered user, and events and attribute updates are then attached to
 * that session. Result and event-name enums sit alongside it, and UserCreated reports the outcome
 * of lead creation and lead conversion.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZALNETRO.Intercom
{
    public enum IntercomResponseReturnType
    {
        Success,
        Failed,
        NoInternetConenction
    }

    /// <summary>
    /// Member names are sent as Intercom event names through ToString, so renaming a member changes
    /// the event name that Intercom records.
    /// </summary>
    public enum IntercomEventType
    {
        Firstrun,
        Launch,
        ConnectPhone,
        TrustScreen,
        ScanStarted,
        ScanResults,
        PricingLinkClicked,
        ExportData,
        RestoreData,
        ScannedDevice,
        ScannedBackup,
        ScannediCloud,
        Messages,  
        MessagesAttachments,
        Calls,
        Contacts,
        Notes,
        Calendar,
        WhatsApp,
        WhatsAppAttachments,
        InternetHistory,
        Photos,
        Videos,
        Kik,
        Viber,
        RestrictionCode,
        Crash,
        AppleDependenciesInstall,
        Upgrade,
        MessageTabViewed,
        CalendarTabViewed,
        NoteTabViewed,
        CallTabViewed,
        InternetHistoryTabViewed,
        ContactTabViewed,
        PhotoTabViewed,
        VideoTabViewed,
        WhatsappTabViewed,
        ViberTabViewed,
        KikTabViewed,
        RestrictionCodeTabViewed,
        SoftwareUpdated,
    }

    public interface IIntercomAnalyticsApi
    {
        event EventHandler<IntercomAnalyticsEventHandler> UserCreated;

        Task UpdateUserAttributes( Dictionary<string, Object> attributesObjects);

        /// <summary>
        /// Starts a lead session and resolves to the new lead's user_id, or to null on failure.
        /// </summary>
        Task<string> CreateLead();

        Task<IntercomResponseReturnType> SetIntercomUserSession(string user_id);

        Task<IntercomResponseReturnType> SetIntercomLeadSession(string user_id);

        Task SendEvent(IntercomEventType eventType, Dictionary<string, Object> metadataObjects = null);

        /// <summary>
        /// The argument is stored as the new user's email, and the user's user_id is generated.
        /// </summary>
        Task ConvertLeadToUser(string user_id);
    }
}
