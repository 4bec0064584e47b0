/*
 * Models one chat message with its text, direction, time, conversation id and attachments. The
 * Attachments setter keeps the string FirstAttachment in step with the path of the first
 * attachment. The row constructor adds at most one attachment from the media path. It then
 * refreshes FirstAttachment itself, because adding to the list does not run the setter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ED.Shared.Data.Interfaces;
using ProtoBuf;

namespace ED.Shared.Data
{
    [Serializable]
    [ProtoContract]
    public class KikMessage : BasicData,IMessageDataType
    {
        [ProtoMember(3)]
        public long ConversationId { get; set; }
        [ProtoMember(4)]
        public bool IsOur { get; set; }
        [ProtoMember(5)]
        public string Text { get; set; }
        public string FirstAttachmentSHA1BackupPath { get; set; }

        public string ProfileImageSHA1BackupPath { get; set; }

        public MessageAttachementDescriptor FirstAttachmentDescription { get; set; }

        /// <summary>
        /// Explicit interface member with its own storage, separate from the string FirstAttachment
        /// property.
        /// </summary>
        Photo IMessageDataType.FirstAttachment { get; set; }

        public MessageContactProfilePictureDescriptor ProfileImageAttachmentDescription { get; set; }

        public string ProfileImage { get; set; }

        [ProtoMember(6)]
        public DateTime DateStamp { get; set; }


        private IList<MessageAttachment> _attachments;
        [ProtoMember(7)]
        public IList<MessageAttachment> Attachments
        {
            get { return _attachments; }
            // Assigning null or an empty list sets FirstAttachment to null.
            set { _attachments = value;

                FirstAttachment = value?.FirstOrDefault()?.AttachmentFilePath;
            }
        }

        public string FirstAttachment { get; set; }

        [ProtoMember(8)]
        public string Name { get; set; }

        private Photo firstAttachment;
        public string TextOriginal { get; set; }

        public KikMessage()
        {
            DataSize = GetDataSize();
        }


        public KikMessage(long rowid, long RECOVERED_FLAG, string TEXT, string DATE, long IS_FROM_ME_FLAG, long FK_MESSAGE_CHAT_ID, string ZMEDIA_LOCAL_PATH, string NAME)
            : base(rowid, RECOVERED_FLAG)
        {
            Attachments = new List<MessageAttachment>();
            ConversationId = FK_MESSAGE_CHAT_ID;
            // Only a flag of exactly 1 sets IsOur.
            IsOur = IS_FROM_ME_FLAG == 1;
            Text = TEXT;

            DateTime dateTime;

            if (!string.IsNullOrEmpty(DATE) && DateTime.TryParse(DATE, out dateTime))
            {
                DateStamp = dateTime;
            }
            else
            {
                DateStamp = new DateTime(1970, 1, 1);
            }

            if (!string.IsNullOrEmpty(ZMEDIA_LOCAL_PATH))
            {
                // The message row id is passed to the attachment along with its path.
                Attachments.Add(new MessageAttachment(ZMEDIA_LOCAL_PATH, rowid));
            }
            FirstAttachment = Attachments?.FirstOrDefault()?.AttachmentFilePath;
           
            Name = NAME;

            DataSize = GetDataSize();
        }

        protected override ulong GetDataSize()
        {
            // 8 base bytes, 8 for the conversation id, 1 for the bool, plus UTF-16 Text; "hi"
            // gives 8+8+1+4 = 21. Attachments and Name are not counted.
            return base.GetDataSize()  + sizeof(long) + 1 + GetTextSize(Text);
        }
        public override int GetHashCode()
        {
            // ConversationId is not hashed, so the same text, direction and time in different
            // conversations hash alike.
            return (string.IsNullOrEmpty(Text) ? 1 : Text.GetHashCode()) ^ IsOur.GetHashCode() ^ DateStamp.GetHashCode();
        }
    }
}
