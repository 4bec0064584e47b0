/*
 * Models a contact with a joined name, a company, and lists of emails, phones, addresses and
 * homepages. Email and Phone expose only the first list entry, and GetHashCode uses them. The row
 * constructor creates every list empty so entries can be added after construction. The size
 * estimate adds the list contents and ProfileImageSize. It tolerates null lists because the base
 * constructor and the parameterless constructor both run it before the lists exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;

namespace ED.Shared.Data
{
    [Serializable]
    [ProtoContract]
    public class Contact : BasicData
    {
        [ProtoMember(3)]
        public string Name { get; private set; }
        [ProtoMember(4)]
        public string Company { get; set; }
        [ProtoMember(5)]
        public IList<string> Emails { get; private set; }

        public IList<string> EmailsOriginal { get; private set; }

        [ProtoMember(6)]
        public IList<Phone> Phones { get; private set; }

        public IList<Phone> PhonesOriginal { get; private set; }

        public string Email
        {
            get 
            {
                return Emails?.FirstOrDefault();
            }
        }

        public string Phone
        {
            get
            {
                return Phones?.FirstOrDefault()?.Number;
            }
        }
        
        /// <summary>
        /// Tags 8 and 7 are declared out of order; the numbers, not the order, fix the protobuf
        /// layout.
        /// </summary>
        [ProtoMember(8)]
        public IList<string> Homepages { get; private set; }
        public IList<string> HomepagesOriginal { get; private set; }
        [ProtoMember(7)]
        public IList<Address> Addresses { get; private set; }
        public IList<Address> AddressesOriginal { get; private set; }

        [ProtoMember(9)]
        public string ProfileImage { get; set; }
        public long ProfileImageSize { get; set; }

        public DateTime CreationDateTime { get; set; }

        public string PhoneOriginal { get; set; }
        public string EmailOriginal { get; set; }
        public string CompanyOriginal { get; set; }

        /// <summary>
        /// Emails, Phones, Addresses and Homepages stay null here; only the Original lists are
        /// created.
        /// </summary>
        public Contact()
        {
            DataSize = GetDataSize();
            EmailsOriginal = new List<string>();
            PhonesOriginal = new List<Phone>();
            AddressesOriginal = new List<Address>();
            HomepagesOriginal = new List<string>();

        }

        public Contact(long ROWID, long RECOVERED_FLAG, string FIRST_NAME, string MIDDLE_NAME, string LAST_NAME, string ORGANIZATION)
            : base(ROWID, RECOVERED_FLAG)
        {
            // Parts are joined with single spaces: "Ann", "", "Lee" gives "Ann Lee", while with no
            // first name the result starts with a space, as in " Lee".
            if (!string.IsNullOrEmpty(FIRST_NAME))
            {
                Name = FIRST_NAME;
            }
            if (!string.IsNullOrEmpty(MIDDLE_NAME))
            {
                Name = Name + " " + MIDDLE_NAME;
            }
            if (!string.IsNullOrEmpty(LAST_NAME))
            {
                Name = Name + " " + LAST_NAME;
            }
            if (!string.IsNullOrEmpty(ORGANIZATION))
            {
                Company = ORGANIZATION;
            }
            EmailsOriginal = new List<string>();
            Emails = new List<string>();
            Phones = new List<Phone>();
            PhonesOriginal = new List<Phone>();
            Addresses = new List<Address>();
            AddressesOriginal = new List<Address>();
            Homepages = new List<string>();
            HomepagesOriginal = new List<string>();
           
            // At this point the estimate covers only name and company, because the lists are still
            // empty.
            DataSize = GetDataSize();
        }

        protected override ulong GetDataSize()
        {
            string all_emails = Emails == null ? String.Empty : string.Join("", Emails);
            // The sum is done in long and cast back to ulong; emails are joined first so their
            // text is counted as one string.
            return (ulong)((long)base.GetDataSize() + ProfileImageSize +
                       GetTextSize(Name) + GetTextSize(Company) + GetTextSize(all_emails) +
                       (Phones == null ? 0 : Phones.Sum(x => x.GetDataSize())) +
                       (Addresses == null ? 0 : Addresses.Sum(x => x.GetDataSize())) +
                       (Homepages == null ? 0 : Homepages.Sum(x => GetTextSize(x))));

        }

        
        public override int GetHashCode()
        {
            // Each empty field gets its own constant from 1 to 4, so empty fields still give
            // distinct inputs to the XOR.
            return (string.IsNullOrEmpty(Company) ? 1 : Company.GetHashCode()) ^ (string.IsNullOrEmpty(Name) ? 2 : Name.GetHashCode()) 
                ^ (string.IsNullOrEmpty(Email) ? 3 : Email.GetHashCode()) ^ (string.IsNullOrEmpty(Phone) ? 4 : Phone.GetHashCode());
        }
    }
}
