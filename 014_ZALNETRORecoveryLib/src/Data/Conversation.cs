/*
 * Holds one recovered message conversation. The constructor passes id and the removed flag to the
 * base and stores the contact fields. It then computes DataSize once from the base size plus the
 * text sizes of Name, Phone and Email. ProfileImage and the first-message fields are not counted,
 * and later property changes leave DataSize as it was.
 */
using ZALNETRO.RecoveryLib.Data.Interfaces;
using System;


namespace ZALNETRO.RecoveryLib.Data
{
    public class Conversation : BasicData, IConversationDataType
    {
        //Message

        public string Name { get; set; }

        public string Phone { get; set; }

        public string Email { get; set; }

        public string ChatIdentifier { get; set; }

        public string ProfileImage { get; set; }

        public string FirstMessageDateStr { get; set; }

        public DateTime FirstMessageDate { get; set; }

        public Conversation(long id,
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

            // Runs after the four assignments so that the text sizes reflect the values just
            // stored.
            this.DataSize = this.GetDataSize();
        }
        #region Methods

        protected override ulong GetDataSize()
        {
            return base.GetDataSize() +
                this.GetTextSize(this.Name) +
                this.GetTextSize(this.Phone) +
                this.GetTextSize(this.Email);
        }
        #endregion
    }
}
