/*
 * Represents one recovered text message row, serializable through protobuf-net. The detailed
 * constructor maps raw column values onto properties. It parses the date and routes the sender
 * handle into Email or Phone. It wraps any media path in a Photo attachment whose size it reads
 * from disk, then fills the name, the email fallback and the profile image before computing
 * DataSize. GetDataSize and GetHashCode only read state set by then, so DataSize reflects the
 * values at construction.
 */
using ProtoBuf;
using System;
using System.Linq;
using ZALNETRO.RecoveryLib.Data.Interfaces;


namespace ZALNETRO.RecoveryLib.Data
{
    [Serializable, ProtoContract]
    public class Message : BasicData, IMessageDataType
    {
        #region Properties

        /// <summary>
        /// Protobuf tags here run from 3 to 13; changing a tag number breaks reading data
        /// serialized with the old number.
        /// </summary>
        [ProtoMember(3)]
        public long ConversationId { get; set; }

        [ProtoMember(4)]
        public bool IsOur { get; set; }

        [ProtoMember(5)]
        public string Text { get; set; }

        [ProtoMember(6)]
        public DateTime DateStamp { get; set; }

        [ProtoMember(7)]
        public Photo FirstAttachment { get; set; }

        [ProtoMember(8)]
        public string Name { get; set; }

        [ProtoMember(9)]
        public string Phone { get; set; }

        [ProtoMember(10)]
        public string Email { get; set; }

        [ProtoMember(11)]
        public bool IsIMessage { get; set; }

        [ProtoMember(12)]
        public string ProfileImage { get; set; }

        [ProtoMember(13)]
        public string UID { get; set; }

        /// <summary>
        /// Has no ProtoMember attribute, so protobuf-net neither writes nor reads this property.
        /// </summary>
        public string TextOriginal { get; set; }

        #endregion

        /// <summary>
        /// Text and FirstAttachment are still null here, so DataSize covers only the base, date and
        /// flag parts and is not recomputed when properties are assigned later.
        /// </summary>
        public Message()
        {
            this.DataSize = this.GetDataSize();
        }

        public Message(long rowid,
                       long RECOVERED_FLAG,
                       string UniqueID,
                       string TEXT,
                       string MESSAGE_PHONE_NUMBER,
                       bool isIMessage,
                       string DATE,
                       long IS_FROM_ME_FLAG,
                       long FK_MESSAGE_CHAT_ID,
                       string ZMEDIA_LOCAL_PATH,
                       string NAME,
                       string EMAIL,
                       string PROFILE_IMAGE) : base(rowid, RECOVERED_FLAG)
        {

            this.ConversationId = FK_MESSAGE_CHAT_ID;
            // Only exactly 1 counts as sent by the owner; 0, 2 or any other value gives false.
            this.IsOur = IS_FROM_ME_FLAG == 1;
            this.Text = TEXT;
            this.UID = UniqueID;

            DateTime result;
            // Empty or unparsable dates become 1970-01-01, so DateStamp is never left at
            // default(DateTime).
            if (!string.IsNullOrEmpty(DATE) && DateTime.TryParse(DATE, out result))
            {
                this.DateStamp = result;
            }
            else
            {
                this.DateStamp = new DateTime(1970, 1, 1);
            }

            this.IsIMessage = isIMessage;

            // The handle column carries either a phone number or an email, and any '@' makes it an
            // email. Null or empty leaves both unset at this point.
            if (!string.IsNullOrEmpty(MESSAGE_PHONE_NUMBER))
            {
                if (MESSAGE_PHONE_NUMBER.Contains('@'))
                {
                    this.Email = MESSAGE_PHONE_NUMBER;
                }
                else
                {
                    this.Phone = MESSAGE_PHONE_NUMBER;
                }
            }

            long attachmentSize = 0;
            // An attachment is built only when a media path exists; its Name is the file name
            // without extension, e.g. a path ending in IMG_1.jpg gives IMG_1.
            if (!string.IsNullOrEmpty(ZMEDIA_LOCAL_PATH))
            {
                var name = System.IO.Path.GetFileNameWithoutExtension(ZMEDIA_LOCAL_PATH);
                // A missing or unreadable file leaves attachmentSize at 0 instead of failing
                // construction.
                try 
                {
                attachmentSize = new System.IO.FileInfo(ZMEDIA_LOCAL_PATH).Length;
                }
                catch { }
                // The attachment reuses the message rowid as its id and gets the current local
                // time as text for Photo's date parser; if that text does not parse, Photo stores
                // 1970-01-01.
                var attachment = new Photo(rowid,
                                           false,
                                           name,
                                           DateTime.Now.ToString("dd/MM/yyyy hh:mm"),
                                           false,
                                           ZMEDIA_LOCAL_PATH,
                                           null,
                                           attachmentSize,
                                           "sms",
                                           ZALNETRO.Enums.ContentType.None);
                // Path equals ZMEDIA_LOCAL_PATH here, because the attachment is not a folder and
                // the path is non-empty, so the media file doubles as its own thumbnail.
                attachment.ThumbnailPath = attachment.Path;

                this.FirstAttachment = attachment;
            }

            this.Name = NAME;
            // The separate EMAIL column fills Email only when the handle above did not already
            // supply one.
            if (string.IsNullOrEmpty(this.Email) && !string.IsNullOrEmpty(EMAIL))
            {
                this.Email = EMAIL;
            }
            this.ProfileImage = PROFILE_IMAGE;

            this.DataSize = this.GetDataSize() + (ulong)attachmentSize;
        }

        #region Methods

        /// <summary>
        /// Sums the base size, the DateTime size, 1 byte for IsOur, the Text size and, when an
        /// attachment exists, its FileSize; e.g. a 2048-byte attachment adds 2048.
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
        /// XORs the Text, IsOur and DateStamp hashes, with null or empty Text using the constant 1.
        /// IsOur contributes 1 for true and 0 for false, so two messages differing only in
        /// direction differ in the lowest bit. ConversationId, UID and the attachment take no part.
        /// </summary>
        public override int GetHashCode()
        {
            var textHash = string.IsNullOrEmpty(this.Text) ? 1 : this.Text.GetHashCode();

            return textHash ^
                   this.IsOur.GetHashCode() ^
                   this.DateStamp.GetHashCode();
        }
    }

}
