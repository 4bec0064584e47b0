/*
 * Holds one phone number of a contact and can be serialized by BinaryFormatter and protobuf.
 * Contact sums GetDataSize over its phones, and DeepClone copies a phone through a binary round
 * trip.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using ProtoBuf;
using ZALNETRO.Enums;

namespace ED.Shared.Data
{
    [Serializable]
    [ProtoContract]
    public class Phone
    {
        [ProtoMember(1)]
        public string Number { get; set; }
        [ProtoMember(2)]
        public PhoneType Type { get; private set; }

        public Phone()
        {
            
        }

        public Phone(long CONTACT_NUMBER_pk, string PHONE_NUMBER, string PHONE_NUMBER_TYPE, long FK_CONTACT_ID)
            : this()
        {
           
            // An empty number leaves Number null.
            if (!string.IsNullOrEmpty(PHONE_NUMBER))
            {
                Number = PHONE_NUMBER;
            }

        }

        internal long GetDataSize()
        {
            // UTF-16 bytes plus 4 for the type, or 0 when empty; "555" gives 6+4 = 10.
            return string.IsNullOrEmpty(Number) ? 0 : Encoding.Unicode.GetByteCount(Number) + 4;

        }
        /// <summary>
        /// Clones the argument rather than this instance.
        /// </summary>
        public Phone DeepClone(Phone obj)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                binaryFormatter.Serialize(memoryStream, obj);
                memoryStream.Position = 0;
                return (Phone)binaryFormatter.Deserialize(memoryStream);
            }
        }
    }
}
