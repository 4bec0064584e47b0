// Stands in for the Intercom .NET client (not served). The Intercom service is not rebuilt: every request fails with ApiException.
using System;
using System.Collections.Generic;
using Intercom.Core;
using Intercom.Data;
using Intercom.Exceptions;

namespace Intercom.Core
{
    public class Authentication
    {
        public Authentication(string personalAccessToken) { }
    }
}

namespace Intercom.Exceptions
{
    public class ApiException : Exception
    {
        public ApiException(string apiResponseBody) : base("Intercom request failed") { ApiResponseBody = apiResponseBody; }
        public string ApiResponseBody { get; }
    }
}

namespace Intercom.Data
{
    public class User
    {
        public string id { get; set; }
        public string user_id { get; set; }
        public string email { get; set; }
        public long? created_at { get; set; }
        public Dictionary<string, object> custom_attributes { get; set; } = new Dictionary<string, object>();
    }

    public class Contact : User { }

    public class Metadata : Dictionary<string, object> { }

    public class Event
    {
        public string id { get; set; }
        public string event_name { get; set; }
        public long created_at { get; set; }
        public Metadata metadata { get; set; }
    }
}

namespace Intercom.Clients
{
    public abstract class Client
    {
        /// <summary>
        /// Every call throws here, unlike the Intercom client, which sends the request to the
        /// Intercom API.
        /// </summary>
        protected static T Send<T>() => throw new ApiException("Intercom service not available");
    }

    public class UsersClient : Client
    {
        public UsersClient(Authentication authentication) { }
        public User Create(User user) => Send<User>();
        public User View(User user) => Send<User>();
        public User Update(User user) => Send<User>();
    }

    public class ContactsClient : Client
    {
        public ContactsClient(Authentication authentication) { }
        public Contact Create(Contact contact) => Send<Contact>();
        public Contact View(Contact contact) => Send<Contact>();
        public Contact Update(Contact contact) => Send<Contact>();
        public User Convert(Contact contact, User user) => Send<User>();
    }

    public class EventsClient : Client
    {
        public EventsClient(Authentication authentication) { }
        public Event Create(Event evt) => Send<Event>();
    }
}
