/*
 * Holds one postal address of a contact and can be serialized both by BinaryFormatter and by
 * protobuf under tags 1 to 6. The five-part constructor keeps only non-empty parts and joins them
 * into a display string. GetDataSize estimates the text bytes for the owning contact's size, and
 * DeepClone copies an address through a binary round trip.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using ProtoBuf;

namespace ED.Shared.Data
{
    [Serializable]
    [ProtoContract]
    public class Address
    {
        [ProtoMember(1)]
        public string Street { get; private set; }
        [ProtoMember(2)]
        public string PostCode { get; private set; }
        [ProtoMember(3)]
        public string City { get; private set; }
        [ProtoMember(4)]
        public string Country { get; private set; }
        [ProtoMember(5)]
        public string CountryShort { get; private set; }
        [ProtoMember(6)]
        public string CompleteAddress { get; set; }

        public Address()
        {
        }
        public Address(string street, string postcode, string city, string country, string countryShort)
        {
            //address formatting 
            if (!string.IsNullOrEmpty(street))
            {
                Street = street;
            }
            if (!string.IsNullOrEmpty(postcode))
            {
                PostCode = postcode;
            }
            if (!string.IsNullOrEmpty(city))
            {
                City = city;
            }
            if (!string.IsNullOrEmpty(country))
            {
                Country = country;
            }
            if (!string.IsNullOrEmpty(countryShort))
            {
                CountryShort = countryShort;
            }

            // Null parts join as empty text: "Main St 1", "12345", "Town", "Land" gives "Main St
            // 1\r\n12345 Town\r\nLand".
            CompleteAddress = Street + "\r\n" + PostCode + " " + City + "\r\n" + Country;
           
        }
        /// <summary>
        /// Sums the UTF-16 byte counts of the five parts and leaves out CompleteAddress, so City
        /// "Town" adds 8.
        /// </summary>
        internal long GetDataSize()
        {
            return GetTextSize(Street) + GetTextSize(PostCode) + GetTextSize(City) + GetTextSize(Country) + GetTextSize(CountryShort);
           
        }

        private long GetTextSize(string text)
        {
            return string.IsNullOrEmpty(text) ? 0 : Encoding.Unicode.GetByteCount(text);
        }
        /// <summary>
        /// Copies the argument rather than this instance, so the caller passes in the address to
        /// clone.
        /// </summary>
        public Address DeepClone(Address obj)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                binaryFormatter.Serialize(memoryStream, obj);
                memoryStream.Position = 0;
                return (Address)binaryFormatter.Deserialize(memoryStream);
            }
        }
    }
}
