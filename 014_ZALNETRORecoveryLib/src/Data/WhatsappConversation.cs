/*
 * Holds one WhatsApp conversation's contact fields. The constructor passes id and the removed flag
 * to the base, stores name, phone, email and profile image, then records DataSize. The
 * first-message fields are left for callers to fill.
 */
using ZALNETRO.RecoveryLib.Data.Interfaces;
using System;


namespace ZALNETRO.RecoveryLib.Data
{
    public class WhatsappConversation : BasicData, IConversationDataType
    {
        //Whatsapp

        public string Name { get; set; }

        public string Phone { get; set; }

        public string Email { get; set; }

        public string ProfileImage { get; set; }

        public string FirstMessageDateStr { get; set; }

        public DateTime FirstMessageDate { get; set; }

        public WhatsappConversation(long id,
                        bool isRemoved,
                        string name,
                        string phone,
                        string email,
                        string profileImage) : base(id, isRemoved)
        {
            this.Name = name;
            this.Phone = phone;
            this.Email = email;
            this.ProfileImage = profileImage;

            // This class has no GetDataSize override, so DataSize comes from the base calculation
            // alone and the stored strings are not counted.
            this.DataSize = this.GetDataSize();
        }
    }
}
