/*
 * Wraps the Intercom .NET clients so the application can report usage analytics against one
 * current session, which is either an anonymous lead or a registered user. Init must run first to
 * build the users, contacts and events clients from the token. CreateLead, SetIntercomLeadSession
 * or SetIntercomUserSession then fill the shared _sessionUser, which SendEvent,
 * UpdateUserAttributes and ConvertLeadToUser read and replace. Each async operation runs its
 * blocking client call on the thread pool through Task.Run and logs failures instead of throwing.
 * Awaiting callers therefore learn of problems only through return values or the UserCreated
 * event.
 */
using Intercom.Clients;
using Intercom.Core;
using Intercom.Data;
using Intercom.Exceptions;
using ZALNETRO.Utils;
using Ninject.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;

namespace ZALNETRO.Intercom
{
    /// <summary>
    /// Event arguments for UserCreated. A failure carries HasSucceeded false, a null NewUserID and
    /// IsUserLead false.
    /// </summary>
    public class IntercomAnalyticsEventHandler : EventArgs
    {
        public string NewUserID { get; private set; }
        public bool HasSucceeded { get; private set; }
        public bool IsUserLead { get; private set; }

        public IntercomAnalyticsEventHandler(bool hasSucceeded, string newUserId, bool isUserLead)
        {
            HasSucceeded = hasSucceeded;
            NewUserID = newUserId;
            IsUserLead = isUserLead;
        }
    }

    public class IntercomAnalyticsApi : IIntercomAnalyticsApi
    {
        private readonly ILogger _logger;

        private EventsClient _eventsClient;
        private ContactsClient _contactsClient;
        private UsersClient _usersClient;
        /// <summary>
        /// The current session is a Contact for a lead or a User for a registered user. It is null
        /// until a session method succeeds and stays unchanged when one fails.
        /// </summary>
        private User _sessionUser;

        #region EVT

        /// <summary>
        /// Raised on the thread-pool thread that ran the operation, so handlers run there and not
        /// on the caller's thread.
        /// </summary>
        public event EventHandler<IntercomAnalyticsEventHandler> UserCreated;
        
        #endregion

        public IntercomAnalyticsApi(ILogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Must be called before any other member. Until then the clients are null, and each
        /// operation fails with an exception that its catch block only logs.
        /// </summary>
        public void Init(string intercomAnalyticsToken)
        {
            if (String.IsNullOrEmpty(intercomAnalyticsToken))
            {
                 
                throw new ArgumentNullException();
                 
            }

            try
            {
                _usersClient = new UsersClient(new Authentication(intercomAnalyticsToken));
                _contactsClient = new ContactsClient(new Authentication(intercomAnalyticsToken));
                _eventsClient = new EventsClient(new Authentication(intercomAnalyticsToken));

            }
            catch (Exception ex)
            {
                _logger.ErrorException("Intercom API initialization failed", ex);
                // Rethrows after logging, so a failed setup reaches the caller, unlike failures in
                // the async operations.
                throw;
            }
        }

        public async Task<string> CreateLead()
        {
            return await Task.Run(() =>
            {
                try
                {
                    // Creates a contact with no fields set. The contact the client returns becomes
                    // the session, and its user_id is the method's result.
                    _sessionUser = _contactsClient.Create(new Contact());

                    if (UserCreated != null) UserCreated(this, new IntercomAnalyticsEventHandler(true, _sessionUser.user_id, isUserLead: true));
                    return _sessionUser.user_id;
                }
                catch (ApiException ex)
                {
                    _logger.ErrorException("Intercom CreateUser failed", ex);
                    _logger.Info("Intercom API response: {0}", ex.ApiResponseBody);
                }
                catch (Exception ex)
                {
                    _logger.ErrorException(ex.Message, ex);
                }

                // Reached only after a caught exception: callers get null and subscribers get a
                // failure notification.
                if (UserCreated != null) UserCreated(this, new IntercomAnalyticsEventHandler(false, null, false));
                return null;
            });
        }

        public async Task<IntercomResponseReturnType> SetIntercomLeadSession(string user_id)
        {
            return await Task.Run(() =>
            {
                // Starts as Failed and becomes Success only after View returns, so the method
                // reports only Success or Failed.
                IntercomResponseReturnType resVal = IntercomResponseReturnType.Failed;

                try
                {
                    // Looks the lead up by its user_id. If the lookup throws, the previous session
                    // stays in place.
                    _sessionUser = _contactsClient.View(new Contact() { user_id = user_id });

                    resVal = IntercomResponseReturnType.Success;
                }
                catch (ApiException ex)
                {
                    _logger.ErrorException("Intercom SetIntercomLeadSession failed", ex);
                    _logger.Info("Intercom API response: {0}", ex.ApiResponseBody);
                }
                catch (Exception ex)
                {
                    _logger.ErrorException(ex.Message, ex);
                }

                return resVal;
            });
        }

        public async Task<IntercomResponseReturnType> SetIntercomUserSession(string user_id)
        {
            return await Task.Run(() =>
            {
                IntercomResponseReturnType resVal = IntercomResponseReturnType.Failed;

                try
                {
                    //set user session by inner user_id (not the intercom user id(guid))
                    _sessionUser = _usersClient.View(new User() { user_id = user_id });

                    resVal = IntercomResponseReturnType.Success;
                }
                catch (ApiException ex)
                {
                    _logger.ErrorException("Intercom SetIntercomUserSession failed", ex);
                    _logger.Info("Intercom API response: {0}", ex.ApiResponseBody);
                }
                catch (Exception ex)
                {
                    _logger.ErrorException(ex.Message, ex);
                }

                return resVal;
            });
        }

        public async Task SendEvent(IntercomEventType eventType, Dictionary<string, Object> metadataObjects = null)
        {
            await Task.Run(() =>
            {
                try
                {
                    // Without a session there is no Intercom id to attach the event to. The
                    // exception thrown here is caught below and only logged.
                    if (_sessionUser == null)
                    {
                        throw new ArgumentNullException("No user session set");
                    }

                    Metadata metadata = new Metadata();

                    // A null dictionary sends no metadata at all, while an empty one sends an
                    // empty Metadata object.
                    if (metadataObjects != null)
                    {
                        foreach (var item in metadataObjects)
                        {
                            metadata.Add(item.Key, item.Value);
                        }
                    }

                    // For example, ScanStarted is sent with event_name "ScanStarted", the
                    // session's Intercom id, and the current local time converted by TimeUtils and
                    // cast to long.
                    _eventsClient.Create(new Event()
                    {
                        id = _sessionUser.id,
                        event_name = eventType.ToString(),
                        created_at = (long)TimeUtils.DateTimeToUnixTime(DateTime.Now),
                        metadata = metadataObjects == null ? null : metadata,
                    });
                }
                catch (ApiException ex)
                {
                    _logger.ErrorException("Intercom SendEvent for following event type failed " + eventType, ex);
                    _logger.Info("Intercom API response: {0}", ex.ApiResponseBody);
                }
                catch (Exception ex)
                {
                    _logger.ErrorException(ex.Message, ex);
                }
            });
        }

        public async Task ConvertLeadToUser(string user_id)
        {
            await Task.Run(() =>
            {
                try
                {
                    // Conversion needs a session. Without one, the exception is caught by the
                    // general handler and logged, and no UserCreated is raised.
                    if (_sessionUser == null)
                    {
                        throw new ArgumentNullException("No user session set");
                    }

                    // The new user's user_id is a fresh GUID string, while the argument becomes
                    // its email.
                    var newUId = Guid.NewGuid().ToString();
                    var createdUser = _usersClient.Create(new User()
                    {
                        user_id = newUId,
                        email = user_id,
                        created_at = (long)TimeUtils.DateTimeToUnixTime(DateTime.Now)
                    });

                    // as yields null when the session is a User that is not a Contact.
                    var lead = _sessionUser as Contact;

                    var result = _contactsClient.Convert(lead, createdUser);

                    // The converted user replaces the lead as the session, so later events and
                    // attribute updates go to it.
                    _sessionUser = result;
                    if (UserCreated != null) UserCreated(this, new IntercomAnalyticsEventHandler(true, newUId, isUserLead: false));
                }
                catch (ApiException ex)
                {
                    _logger.ErrorException("Intercom CreateUser failed", ex);
                    _logger.Info("Intercom API response: {0}", ex.ApiResponseBody);

                    // Only API errors notify subscribers of failure; other exceptions below are
                    // logged without raising UserCreated.
                    if (UserCreated != null) UserCreated(this, new IntercomAnalyticsEventHandler(false, null, false));

                }
                catch (Exception ex)
                {
                    _logger.ErrorException(ex.Message, ex);
                }

            });
        }

        public async Task UpdateUserAttributes(Dictionary<string, Object> attributesObjects)
        {
            await Task.Run(() =>
            {
                try
                {

                    if (_sessionUser == null)
                    {
                        throw new ArgumentNullException("No user session set");
                    }

                    // With a null dictionary nothing is merged, but the current session is still
                    // sent as an update.
                    if (attributesObjects != null)
                    {
                        foreach (var item in attributesObjects)
                        {
                            if (_sessionUser.custom_attributes.ContainsKey(item.Key))
                            {
                                // This != compares object references, so equal boxed values, such
                                // as two separately boxed 5s, count as different. Either way the
                                // key ends up holding the new value.
                                if (_sessionUser.custom_attributes[item.Key] != item.Value)
                                {
                                    _sessionUser.custom_attributes[item.Key] = item.Value;
                                }
                            }
                            else
                            {
                                // New keys are added and existing keys overwritten. Keys absent
                                // from the argument keep their current values.
                                _sessionUser.custom_attributes.Add(item.Key, item.Value);
                            }
                        }
                    }

                    // A lead goes through the contacts client, a user through the users client.
                    if (_sessionUser is Contact lead) _contactsClient.Update(lead); else _usersClient.Update(_sessionUser);
                }
                catch (ApiException ex)
                {
                    _logger.ErrorException("Update user attributes failed", ex);
                    _logger.Info("Intercom API response: {0}", ex.ApiResponseBody);
                }
                catch (Exception ex)
                {
                    _logger.ErrorException(ex.Message, ex);
                }
            });
        }

     }
}
