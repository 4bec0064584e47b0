/*
 * Resolves a phone number or an email address to a name, email and profile image taken from a list
 * of contacts. It tries an exact email match, then an exact phone match, then a match on the last
 * seven characters. It returns a tuple of nulls when nothing matches.
 */
using System.Collections.Generic;
using System.Linq;
using ED.Shared.Data;

namespace ZALNETRO.RecoveryLibWrapper.Utils
{
    public class ContactDataUtils
    {
        public static System.Tuple<string, string, string> GetContactInformation(string phonenumber, List<Contact> contactsData)
        {
            // Whitespace is removed before any comparison, so "555 0100" is compared as "5550100".
            phonenumber = PhoneNumberParsingUtils.GetCleanPhoneNumber(phonenumber);
            if (!string.IsNullOrEmpty(phonenumber))
            {
                // If no contact email matches, control falls through to the phone checks, which
                // then use the same string.
                if (phonenumber.Contains("@"))
                {
                    var contactInfo = contactsData.FirstOrDefault(x => x.Emails.Any(y => y == phonenumber));

                    if (contactInfo != null)
                    {
                        string name = contactInfo.Name;
                        string email = phonenumber;
                        string image = contactInfo.ProfileImage;

                        return new System.Tuple<string, string, string>(name, email, image);
                    }
                }
                if (contactsData.Any(x => x.Phones.Any(y => !string.IsNullOrEmpty(y.Number) && y.Number == phonenumber)))
                {
                    // This repeats the Any predicate above, so a contact is always found here.
                    var contactInfo = contactsData.FirstOrDefault(x => x.Phones.Any(y => !string.IsNullOrEmpty(y.Number) && y.Number == phonenumber));

                    if (contactInfo != null)
                    {
                        string name = contactInfo.Name;
                        // For a phone match, the email returned is the contact's own Email rather
                        // than the input.
                        string email = contactInfo.Email;
                        string image = contactInfo.ProfileImage;

                        return new System.Tuple<string, string, string>(name, email, image);
                    }
                }
                else
                {
                    // Reversing and taking seven characters compares the last seven characters.
                    // "0301234567" and "+49301234567" both end in "1234567", so they match. The
                    // first match in list order wins.
                    string cleanPhonenumber = new string(phonenumber.Reverse().Take(7).ToArray());
                    foreach (var contact in contactsData)
                    {
                        foreach (var phone in contact.Phones)
                        {
                            if (!string.IsNullOrEmpty(phone.Number) && cleanPhonenumber == new string(phone.Number.Reverse().Take(7).ToArray()))
                            {
                                return new System.Tuple<string, string, string>(contact.Name, contact.Email, contact.ProfileImage);
                            }
                        }
                    }
                }                
            }

            // This is reached for null or empty input and when nothing matches.
            return new System.Tuple<string, string, string>(null, null, null);
        }        
    }
}
