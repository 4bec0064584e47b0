/*
 * Builds Contact records from a JSON array of address-book rows. The row's name and organization
 * fields go into the Contact constructor, and then the space-separated phone and email strings and
 * the single address string are split and attached. Phones are de-duplicated both by exact match
 * and by their last five characters. A contact is returned only if it ends up with a name part, an
 * organization, or at least one phone, email or address.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using ED.Shared.Data;

namespace ZALNETRO.RecoveryLibWrapper.Responses
{
    internal class ContactResponse
    {
        [JsonProperty("C15Phone")]
        public string C15Phone { get; set; }

        [JsonProperty("C16Email")]
        public string C16Email { get; set; }

        [JsonProperty("C17Address")]
        public string C17Address { get; set; }

        [JsonProperty("FirstName")]
        public string FirstName { get; set; }

        [JsonProperty("LastName")]
        public string LastName { get; set; }

        [JsonProperty("MiddleName")]
        public string MiddleName { get; set; }

        [JsonProperty("Note")]
        public string Note { get; set; }

        [JsonProperty("Organization")]
        public string Organization { get; set; }

        public ContactResponse()
        {
        }
    }

    internal class GetContactItems
    {
        public static List<BasicData> FromJson(string json, long lastIdRetrievalCollection)
        {
            List<BasicData> contacts = new List<BasicData>();

            if (string.IsNullOrEmpty(json))
                return contacts;

            var objects = JsonConvert.DeserializeObject<ContactResponse[]>(json, JsonConverterSettings.Settings);

            if (objects == null)
                return contacts;

            foreach (var o in objects)
            {
                try
                {
                    // A row with every field empty is skipped before an id is taken.
                    if (string.IsNullOrEmpty(o.C15Phone) && string.IsNullOrEmpty(o.C16Email) && string.IsNullOrEmpty(o.C17Address) &&
                        string.IsNullOrEmpty(o.FirstName) && string.IsNullOrEmpty(o.LastName) && string.IsNullOrEmpty(o.MiddleName) && string.IsNullOrEmpty(o.Note) && string.IsNullOrEmpty(o.Organization))
                    {
                        continue;
                    }

                    // The id is taken here, before the final check. With 5 passed in, a row that
                    // holds only a Note takes 6 and is then dropped, so the next kept contact gets
                    // 7.
                    lastIdRetrievalCollection++;

                    Contact contact = new Contact(
                        lastIdRetrievalCollection,
                        1,
                        o.FirstName,
                        o.MiddleName,
                        o.LastName,
                        o.Organization
                    );

                    if (!string.IsNullOrEmpty(o.C15Phone))
                    {
                        // Splitting on single spaces leaves tabs and other whitespace inside the
                        // tokens; the Regex below strips them, so "555\t0100" becomes "5550100".
                        var phonesSplit = o.C15Phone.Split(new char[] { ' ' });
                        foreach (var phone in phonesSplit)
                        {
                            string trimmedPhoneNumber = Regex.Replace(phone, @"\s+", "");
                            // Reversing and taking five characters compares the last five
                            // characters of two numbers. "+15550100" and "5550100" both end in
                            // "50100", so whichever comes second is not added. A number shorter
                            // than five characters is compared whole.
                            if (!contact.Phones.Any(x => x.Number == trimmedPhoneNumber) && !contact.Phones.Any(x => new string(x.Number.Reverse().Take(5).ToArray()).Equals(new string(trimmedPhoneNumber.Reverse().Take(5).ToArray()))))
                            {
                                contact.Phones.Add(new Phone(
                                    0,
                                    trimmedPhoneNumber,
                                    null,
                                    0
                                ));
                            }
                        }
                    }

                    if (!string.IsNullOrEmpty(o.C16Email))
                    {
                        // Only tokens that contain "@" are kept, and duplicate emails are not
                        // filtered here.
                        foreach (var email in o.C16Email.Split(new char[] { ' ' }).Where(email => email.Contains("@")))
                        {
                            contact.Emails.Add(email);
                        }
                    }

                    if (!string.IsNullOrEmpty(o.C17Address))
                    {
                        // The whole address string becomes the first Address argument, and the
                        // other parts stay null.
                        contact.Addresses.Add(new Address(o.C17Address, null, null, null, null));
                    }   

                    // Note is not part of this check, so a row whose only content is Note passes
                    // the first filter but is not returned.
                    if (!string.IsNullOrEmpty(o.FirstName) || !string.IsNullOrEmpty(o.MiddleName) || !string.IsNullOrEmpty(o.LastName) || !string.IsNullOrEmpty(o.Organization) || contact.Phones.Count > 0 || contact.Emails.Count > 0 || contact.Addresses.Count > 0)
                        contacts.Add(contact);
                }
                catch
                {                    
                }
            }

            return contacts;
        }
    }
}
