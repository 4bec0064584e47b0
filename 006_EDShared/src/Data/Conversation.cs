/*
 * Holds one conversation with display details and has no serialization attributes. Its size
 * estimate is the base 8 bytes plus the UTF-16 bytes of Name, Phone and Email, leaving out
 * ChatIdentifier, ProfileImage and the first-message fields.
 */
using System;
using ED.Shared.Data.Interfaces;

namespace ED.Shared.Data
{
    public class Conversation : BasicData, IConversationDataType
    {
        public string Name { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string ChatIdentifier { get; set; }
        public string ProfileImage { get; set; }
        public string FirstMessageDateStr { get; set; }
        public DateTime FirstMessageDate { get; set; }

        public Conversation(long id, bool isRemoved, string name,string phone,string email, string profileImage) : base(id, isRemoved)
        {
            Name = name;
            Phone = phone;
            Email = email;
            ProfileImage = profileImage;
            DataSize = GetDataSize();
        }
        protected override ulong GetDataSize()
        {
            return base.GetDataSize() + GetTextSize(Name) + GetTextSize(Phone) + GetTextSize(Email);
        }
    }
}
