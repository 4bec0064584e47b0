/*
 * Builds one chat message from a database row's column values and keeps it as a
 * protobuf-serializable record. The long constructor turns the row's flag, date text, sender
 * address and media path into typed properties, and wraps any media file in a Photo. It calls
 * GetDataSize last, so the stored size sees every field it counts. GetHashCode combines text,
 * direction and time, so messages that look the same hash alike.
 */
using ED.Shared.Data.Interfaces;
using ZALNETRO.Enums;
using ZALNETRO.Utils;
using System;
using System.IO;
using System.Linq;

namespace ED.Shared.Data
{
    [Serializable]
    [ProtoBuf.ProtoContract]
    public class Message : BasicData, IMessageDataType
    {
        [ProtoBuf.ProtoMember(3)]
        public long ConversationId { get; set; }

        [ProtoBuf.ProtoMember(4)]
        public bool IsOur { get; set; }

        #region Text

        [ProtoBuf.ProtoMember(5)]
        public string Text { get; set; }

        #endregion

        [ProtoBuf.ProtoMember(6)]
        public DateTime DateStamp { get; set; }

        #region FirstAttachment

        [ProtoBuf.ProtoMember(7)]
        public Photo FirstAttachment { get; set; }

        #endregion

        #region Name

        [ProtoBuf.ProtoMember(8)]
        public string Name { get; set; }

        #endregion

        #region Phone

        [ProtoBuf.ProtoMember(9)]
        public string Phone { get; set; }

        #endregion

        #region Email

        [ProtoBuf.ProtoMember(10)]
        public string Email { get; set; }

        #endregion

        [ProtoBuf.ProtoMember(11)]
        public bool IsIMessage { get; set; }

        #region ProfileImageImg

        [ProtoBuf.ProtoMember(12)]
        public string ProfileImage { get; set; }

        #endregion

        #region UniqueID

        [ProtoBuf.ProtoMember(13)] 
        public string UID { get; set; }

        #endregion


        #region TextOriginal
        /// <summary>
        /// Has no ProtoMember attribute, so protobuf-net leaves it out of the serialized form; the
        /// constructor never sets it.
        /// </summary>
        public string TextOriginal { get; set; }
        #endregion

        #region FirstAttachmentSHA1BackupPath

        [ProtoBuf.ProtoMember(14)]
        public string FirstAttachmentSHA1BackupPath { get; set; }

        #endregion

        #region ProfileImageSHA1BackupPath

        [ProtoBuf.ProtoMember(15)]
        public string ProfileImageSHA1BackupPath { get; set; }

        #endregion

        #region FirstAttachmentDescription

        [ProtoBuf.ProtoMember(16)]
        public MessageAttachementDescriptor FirstAttachmentDescription { get; set; }

        #endregion

        #region ProfileImageAttachmentDescription

        [ProtoBuf.ProtoMember(17)]
        public MessageContactProfilePictureDescriptor ProfileImageAttachmentDescription { get; set; }

        #endregion

        #region HandleID

        [ProtoBuf.ProtoMember(18)]
        public long HandleId { get; set; }

        #endregion


        /// <summary>
        /// With nothing assigned, the size is the base part, one DateTime, one byte for IsOur and
        /// whatever GetTextSize gives for a null Text.
        /// </summary>
        public Message()
        {
            DataSize = GetDataSize();
        }

        /// <summary>
        /// Order matters: refDate is settled before the Photo is built from it, and DataSize is
        /// computed only after FirstAttachment and Text are set.
        /// </summary>
        public Message(long rowid, long RECOVERED_FLAG, string UniqueID, string TEXT, string MESSAGE_PHONE_NUMBER, bool isIMessage, string DATE, long IS_FROM_ME_FLAG, long FK_MESSAGE_CHAT_ID, long HANDLE_ID, string ZMEDIA_LOCAL_PATH, string NAME, string EMAIL, string PROFILE_IMAGE)
            :base(rowid, RECOVERED_FLAG)
        {
            ConversationId = FK_MESSAGE_CHAT_ID;
            HandleId = HANDLE_ID;
            // Only the value 1 marks an outgoing message; 0, 2 or any other flag gives false.
            IsOur = (IS_FROM_ME_FLAG == 1);
            Text = TEXT;
            UID = UniqueID;

            // refDate is also the source of the attachment's date text; it keeps 1970-01-01 when
            // DATE is empty, because the parse call is then skipped.
            var refDate = new DateTime(1970, 1, 1);

            if (!string.IsNullOrEmpty(DATE) && DateTime.TryParse(DATE, out refDate))
            {
                // When DATE is empty or does not parse, DateStamp is never assigned and stays
                // DateTime.MinValue.
                DateStamp = refDate;
            }
            IsIMessage = isIMessage;
            if (!string.IsNullOrEmpty(MESSAGE_PHONE_NUMBER))
            {
                // The single address column is split by the '@' sign: a value containing it is
                // stored as an email address, anything else as a phone number.
                if (MESSAGE_PHONE_NUMBER.Contains('@'))
                {
                    Email = MESSAGE_PHONE_NUMBER;
                }
                else
                {
                    Phone = MESSAGE_PHONE_NUMBER;
                }
            }

            // Stays 0 when there is no media path or the file cannot be read.
            long attachmentLength = 0;
            if (!string.IsNullOrEmpty(ZMEDIA_LOCAL_PATH))
            {
                var filenameWithoutExtension =
                    Path.GetFileNameWithoutExtension(ZMEDIA_LOCAL_PATH);

                try
                {
                    // FileInfo.Length throws when the file does not exist or cannot be accessed;
                    // the empty catch swallows that, so a missing media file still yields an
                    // attachment of size 0.
                    attachmentLength = new FileInfo(ZMEDIA_LOCAL_PATH).Length;
                }
                catch
                {
                    //ignore  
                }
                // Let's include only one attachment until bulk attachment is set.
                var photo = new Photo(rowid,
                    false,
                    filenameWithoutExtension,
                    refDate.ToString("dd/MM/yyyy hh:mm"),
                    false,
                    ZMEDIA_LOCAL_PATH,
                    null,
                    attachmentLength,
                    "sms",
                    ContentType.None);
                // Photo keeps Path only for a non-folder with a non-empty path, and both hold
                // here, so the thumbnail points at the media file itself.
                photo.ThumbnailPath = photo.Path;

                FirstAttachment = photo;
            }

            Name = NAME;
            // The EMAIL column is only a fallback; an address taken from MESSAGE_PHONE_NUMBER
            // wins.
            if (string.IsNullOrEmpty(Email) && !string.IsNullOrEmpty(EMAIL))
            {
                Email = EMAIL;
            }

            ProfileImage = PROFILE_IMAGE;
            // The attachment length is counted through FirstAttachment.FileSize in GetDataSize.
            DataSize = GetDataSize();
        }

        /// <summary>
        /// Sums the base size, one DateTime, one byte for IsOur, the text and the attachment's
        /// FileSize; Name, Phone, Email and ProfileImage add nothing. For example, a message with a
        /// 2048-byte attachment is 2048 larger than the same message without one.
        /// </summary>
        protected override ulong GetDataSize()
        {

            if (FirstAttachment != null)
                return
                    base.GetDataSize()
                    + this.SizeOf<DateTime>()
                    + 1 // IsOur
                    + GetTextSize(Text)
                    + (ulong)FirstAttachment.FileSize;
            else
                return
                    base.GetDataSize()
                    + this.SizeOf<DateTime>()
                    + 1 // IsOur
                    + GetTextSize(Text);
        }

        /// <summary>
        /// XOR of the text (1 when empty), the direction and the timestamp; two rows with the same
        /// text, direction and time hash alike even when their ids differ.
        /// </summary>
        public override int GetHashCode()
        {
            return (string.IsNullOrEmpty(Text) ? 1 : Text.GetHashCode())
                ^ (IsOur.GetHashCode())
                ^ (DateStamp.GetHashCode());
        }



    }
}
