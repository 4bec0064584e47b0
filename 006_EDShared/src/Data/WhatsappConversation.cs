/*
 * Holds one WhatsApp chat's name, phone, email and profile image reference.
 */
using System;
using ED.Shared.Data.Interfaces;

namespace ED.Shared.Data
{
    [Serializable]
    public class WhatsappConversation : BasicData, IConversationDataType
    {
        public string Name { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string ProfileImage { get; set; }

        public string FirstMessageDateStr { get; set; }

        public DateTime FirstMessageDate { get; set; }

        public WhatsappConversation() { }

        public WhatsappConversation(long id, bool isRemoved, string name, string phone, string email, string profileImage)
            :base(id, isRemoved)
        {
            Name = name;
            Phone = phone;
            Email = email;
            ProfileImage = profileImage;

            // GetDataSize is not overridden here, so the base calculation applies; the
            // parameterless constructor never sets DataSize.
            DataSize = GetDataSize();

        }
    }
}
