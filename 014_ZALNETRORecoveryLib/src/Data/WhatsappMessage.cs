/*
 * Represents one recovered WhatsApp message, serializable through protobuf-net. The detailed
 * constructor maps raw row values: it sets direction and text, parses the date and takes the chat
 * session as ConversationId. It wraps any media path in a Photo whose size is read from disk, then
 * stores the partner name, phone and profile image path. DataSize is computed last, after
 * FirstAttachment exists, so GetDataSize includes the attachment size.
 */
using ProtoBuf;
using System;
using ZALNETRO.RecoveryLib.Data.Interfaces;


namespace ZALNETRO.RecoveryLib.Data
{
    [Serializable, ProtoContract]
    public class WhatsappMessage : BasicData, IMessageDataType
    {
        #region Properties

        [ProtoMember(3)]
        public long ConversationId { get; set; }

        /// <summary>
        /// Direction, attachment, phone and partner name have private setters, so outside code sets
        /// them only through the constructor, while protobuf-net can still fill them on
        /// deserialization.
        /// </summary>
        [ProtoMember(4)]
        public bool IsOur { get; private set; }

        [ProtoMember(5)]
        public string Text { get; set; }

        [ProtoMember(6)]
        public DateTime DateStamp { get; set; }

        [ProtoMember(7)]
        public Photo FirstAttachment { get; private set; }

        [ProtoMember(8)]
        public string Phone { get; private set; }

        [ProtoMember(9)]
        public string PartnerName { get; private set; }

        /// <summary>
        /// Has no ProtoMember attribute, so it is not kept through protobuf serialization.
        /// </summary>
        public string TextOriginal { get; set; }

        [ProtoMember(10)]
        public string ProfileImage { get; set; }
        #endregion

        /// <summary>
        /// Text and FirstAttachment are still null here, so DataSize covers only the base, date and
        /// flag parts.
        /// </summary>
        public WhatsappMessage()
        {
            this.DataSize = this.GetDataSize();
        }

        public WhatsappMessage(long rowid,
                               long RECOVERED_FLAG,
                               long IS_FROM_ME_FLAG,
                               string MESSAGE_DATE,
                               string TEXT,
                               long ZCHATSESSION,
                               string ZMEDIA_LOCAL_PATH,
                               string PARTNER_NAME,
                               string PHONE,
                               string finalPictureProfileMediaPathAfterCopy) : base(rowid, RECOVERED_FLAG)
        {
            // Only a flag of exactly 1 marks a message as sent by the owner.
            this.IsOur = IS_FROM_ME_FLAG == 1;
            this.Text = TEXT;

            DateTime result;
            // Empty or unparsable dates become 1970-01-01.
            if (!string.IsNullOrEmpty(MESSAGE_DATE) && DateTime.TryParse(MESSAGE_DATE, out result))
            {
                this.DateStamp = result;
            }
            else
            {
                this.DateStamp = new DateTime(1970, 1, 1);
            }

            // The chat session key links the message to its conversation.
            this.ConversationId = ZCHATSESSION;

            long attachmentSize = 0;

            if (!string.IsNullOrEmpty(ZMEDIA_LOCAL_PATH))
            {
                var name = System.IO.Path.GetFileNameWithoutExtension(ZMEDIA_LOCAL_PATH);
                // If the file cannot be read, the size stays 0 and the attachment is still
                // created.
                try
                {
                    attachmentSize = new System.IO.FileInfo(ZMEDIA_LOCAL_PATH).Length;
                }
                catch { }
                // Uses the message rowid as id, the file name without extension as Name and the
                // label whatsApp where Message passes sms.
                var attachment = new Photo(rowid,
                                           false,
                                           name,
                                           DateTime.Now.ToString("dd/MM/yyyy hh:mm"),
                                           false,
                                           ZMEDIA_LOCAL_PATH,
                                           null,
                                           attachmentSize,
                                           "whatsApp",
                                           ZALNETRO.Enums.ContentType.None);
                // Path equals ZMEDIA_LOCAL_PATH here, so the media file serves as its own
                // thumbnail.
                attachment.ThumbnailPath = attachment.Path;

                this.FirstAttachment = attachment;
            }

            this.PartnerName = PARTNER_NAME;
            this.Phone = PHONE;
            this.ProfileImage = finalPictureProfileMediaPathAfterCopy;

            // GetDataSize already adds FirstAttachment.FileSize.
            this.DataSize = this.GetDataSize();

        }

        #region Methods

        /// <summary>
        /// Sums the base size, the DateTime size, a 1-byte flag, the Text size and any attachment's
        /// FileSize; e.g. a 4096-byte attachment adds 4096.
        /// </summary>
        protected override ulong GetDataSize()
        {
            // DateStamp + IsOur + Text + FirstAttachment
            return this.FirstAttachment != null
                ? base.GetDataSize() + this.SizeOf<DateTime>() + 1 + this.GetTextSize(this.Text) + (ulong)this.FirstAttachment.FileSize
                : base.GetDataSize() + this.SizeOf<DateTime>() + 1 + this.GetTextSize(this.Text);
        }
        #endregion

        /// <summary>
        /// XORs the hashes of Text, PartnerName, Phone, IsOur and DateStamp, using the constants 1,
        /// 2 and 3 for empty strings. ConversationId, ProfileImage and the attachment take no part.
        /// </summary>
        public override int GetHashCode()
        {
            var textHash = string.IsNullOrEmpty(this.Text) ? 1 : this.Text.GetHashCode();
            var partnerHash = string.IsNullOrEmpty(this.PartnerName) ? 2 : this.PartnerName.GetHashCode();
            var phoneHash = string.IsNullOrEmpty(this.Phone) ? 3 : this.Phone.GetHashCode();

            return textHash ^
                   partnerHash ^
                   phoneHash ^
                   this.IsOur.GetHashCode() ^
                   this.DateStamp.GetHashCode();
        }
    }

}
