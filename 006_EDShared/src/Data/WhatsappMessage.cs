/*
 * Builds a WhatsApp message from a row's column values: direction flag, date text, text, chat
 * session id, an optional media file wrapped in a Photo, partner name and phone. DataSize is
 * computed last, so it includes the attachment's FileSize. GetHashCode adds the phone to the text,
 * direction and time that Message uses. IsOur, Phone and PartnerName have private setters, so code
 * outside the class cannot change them after construction.
 */
using ED.Shared.Data.Interfaces;
using ZALNETRO.Enums;
using ZALNETRO.Utils;
using System;
using System.Globalization;
using System.IO;

namespace ED.Shared.Data
{
    [Serializable]
    [ProtoBuf.ProtoContract]
    public class WhatsappMessage : BasicData, IMessageDataType
    {

        [ProtoBuf.ProtoMember(3)]
        public long ConversationId { get; set; }

        [ProtoBuf.ProtoMember(4)]
        public bool IsOur { get; private set; }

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

        #region Phone

        [ProtoBuf.ProtoMember(8)]
        public string Phone { get; private set; }

        #endregion

        #region PartnerName

        [ProtoBuf.ProtoMember(9)]
        public string PartnerName { get; private set; }

        #endregion

        #region TextOriginal

        /// <summary>
        /// Not serialized and not set by the constructor.
        /// </summary>
        public string TextOriginal { get; set; }

        #endregion

        #region ProfileImage

        [ProtoBuf.ProtoMember(10)]
        public string ProfileImage { get; set; }

        #endregion

        #region FirstAttachmentSHA1BackupPath

        [ProtoBuf.ProtoMember(11)]
        public string FirstAttachmentSHA1BackupPath { get; set; }

        #endregion

        #region FirstAttachmentDescription

        [ProtoBuf.ProtoMember(12)]
        public MessageAttachementDescriptor FirstAttachmentDescription { get; set; }


        #endregion

        #region ProfileImageAttachmentDescription

        [ProtoBuf.ProtoMember(13)]
        public MessageContactProfilePictureDescriptor ProfileImageAttachmentDescription { get; set; }

        #endregion

        public WhatsappMessage()
        {
            // Computed with no attachment and a null Text.
            DataSize = GetDataSize();
        }
        /// <summary>
        /// Order matters: the date is parsed before the Photo is built from refDate, and DataSize
        /// comes after FirstAttachment is set.
        /// </summary>
        public WhatsappMessage(long rowid, long RECOVERED_FLAG, long IS_FROM_ME_FLAG, string MESSAGE_DATE, string TEXT, long ZCHATSESSION, string ZMEDIA_LOCAL_PATH, string PARTNER_NAME, string PHONE)
            : base(rowid, RECOVERED_FLAG)
        {
            // Stays 0 when there is no media path or the file cannot be read.
            long attachmentLength = 0;

            // Any flag other than 1 reads as a received message.
            IsOur = IS_FROM_ME_FLAG == 1;

            Text = TEXT;

            // Database format
            // dd/MM/yyyy hh:mm

            var refDate = new DateTime(1970, 1, 1);

            // Failure leaves DateStamp at DateTime.MinValue while the attachment still gets
            // 1970-01-01.
            // The database format is parsed exactly with the invariant culture first, then the
            // current culture.
            if (!string.IsNullOrEmpty(MESSAGE_DATE)
                && (DateTime.TryParseExact(MESSAGE_DATE, "dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture, DateTimeStyles.None, out refDate)
                    || DateTime.TryParse(MESSAGE_DATE, out refDate)))
            {
                // With MESSAGE_DATE empty, both parse calls are skipped, so refDate keeps
                // 1970-01-01 for the attachment while DateStamp stays DateTime.MinValue.
                DateStamp = refDate;
            }

            // ZCHATSESSION becomes the conversation id that links this message to its chat.
            ConversationId = ZCHATSESSION;

            if (!string.IsNullOrEmpty(ZMEDIA_LOCAL_PATH))
            {
                var filenameWithoutExtension =
                    Path.GetFileNameWithoutExtension(ZMEDIA_LOCAL_PATH);

                try
                {
                    // A missing or unreadable file throws here; the catch carries on with size 0,
                    // so the message is still built.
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
                    "whatsApp",
                    ContentType.None);
                // Photo keeps Path for this non-folder, non-empty path, so the thumbnail is the
                // media file itself.
                photo.ThumbnailPath = photo.Path;

                FirstAttachment = photo;
            }

            // Database format
            PartnerName = PARTNER_NAME;
            // Database format
            Phone = PHONE;

            // The attachment size is counted in GetDataSize through FileSize.
            DataSize = GetDataSize();
        }

        /// <summary>
        /// Same sum as Message: the base size, one DateTime, one byte for IsOur, the text and, when
        /// present, the attachment's FileSize; PartnerName, Phone and ProfileImage are not counted.
        /// A message with a 500-byte image is the text-only size plus 500.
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

        public override int GetHashCode()
        {
            // An empty Phone counts as 2, so the same text at the same time from different phones
            // hashes differently.
            return (string.IsNullOrEmpty(Text) ? 1 : Text.GetHashCode())
                    ^ ((string.IsNullOrEmpty(Phone) ? 2 : Phone.GetHashCode()))
                    ^ (IsOur.GetHashCode())
                    ^ (DateStamp.GetHashCode());
        }
    }
}
