/*
 * Builds a Viber message from a row's column values, keeping its media as a list of
 * MessageAttachment items and copying the first item's path into the string FirstAttachment. The
 * Attachments setter keeps that copy in step on assignment, and the constructor refreshes it again
 * after adding the row's media, since adding to the list bypasses the setter. Only tags 3 to 10
 * are serialized; the descriptor, backup path and profile image members carry no ProtoMember.
 */
using ED.Shared.Data.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ED.Shared.Data
{
    [Serializable]
    [ProtoBuf.ProtoContract]
    public class ViberMessage : BasicData, IMessageDataType
    {
        /// <summary>
        /// Backing list for Attachments; it is null until the setter runs, so the parameterless
        /// constructor leaves it null.
        /// </summary>
        private IList<MessageAttachment> _attachments;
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
        public IList<MessageAttachment> Attachments
        {
            get { return _attachments; }
            set
            {
                _attachments = value;
                // A null list and an empty list both give a null FirstAttachment.
                FirstAttachment = value?.FirstOrDefault()?.AttachmentFilePath;
            }
        }

        /// <summary>
        /// Holds a file path, not a Photo; IMessageDataType.FirstAttachment is a separate property.
        /// </summary>
        public string FirstAttachment { get; set; }
        #endregion

        #region Name

        [ProtoBuf.ProtoMember(8)] 
        public string Name { get; set; }

        #endregion

        #region ChatName

        [ProtoBuf.ProtoMember(9)]
        public string ChatName { get; set; }

        #endregion

        #region Phone

        [ProtoBuf.ProtoMember(10)]
        public string Phone { get; set; }

        #endregion

        #region TextOriginal
        public string TextOriginal { get; set; }
        #endregion

        #region FirstAttachmentSHA1BackupPath

        public string FirstAttachmentSHA1BackupPath { get; set; }

        #endregion

        #region ProfileImageSHA1BackupPath

        public string ProfileImageSHA1BackupPath { get; set; }

        #endregion

        #region FirstAttachmentDescription

        public MessageAttachementDescriptor FirstAttachmentDescription { get; set; }

        #endregion

        #region Classes.DataTypes.IMessageDataType.FirstAttachment
        /// <summary>
        /// Explicit interface member with its own storage, unrelated to the string FirstAttachment
        /// and never assigned in this class.
        /// </summary>
        Photo IMessageDataType.FirstAttachment { get; set; }

        #endregion

        #region ProfileImageAttachmentDescription

        public MessageContactProfilePictureDescriptor ProfileImageAttachmentDescription { get; set; }

        #endregion

        #region ProfileImage
        public string ProfileImage { get; set; }
        #endregion


        public ViberMessage()
        {
            DataSize = GetDataSize();
        }

        public ViberMessage(long rowid, long RECOVERED_FLAG, string TEXT, string MESSAGE_PHONE_NUMBER, string DATE, long IS_FROM_ME_FLAG, long FK_MESSAGE_CHAT_ID, string ZMEDIA_LOCAL_PATH, string NAME, string CHAT_NAME)
            : base(rowid, RECOVERED_FLAG)
        {
            // Going through the setter also resets FirstAttachment to null before any media is
            // known.
            Attachments = new List<MessageAttachment>();
            ConversationId = FK_MESSAGE_CHAT_ID;
            IsOur = (IS_FROM_ME_FLAG == 1);
            Text = TEXT;
            // The address is stored as given; unlike Message, there is no split into Email on '@'.
            Phone = MESSAGE_PHONE_NUMBER;

            DateTime refDate;
            if (!string.IsNullOrEmpty(DATE) && DateTime.TryParse(DATE, out refDate))
            {
                DateStamp = refDate;
            }
            else
            {
                // An empty or unparsable DATE gives 1970-01-01.
                DateStamp = new DateTime(1970, 1, 1);
            }

            if (!string.IsNullOrEmpty(ZMEDIA_LOCAL_PATH))
            {
                // The attachment takes the message's rowid as both its id and its MessageId.
                Attachments.Add(new MessageAttachment(ZMEDIA_LOCAL_PATH, rowid));
            }

            // Needed because Add does not run the Attachments setter; without this line
            // FirstAttachment would stay null even when there is media.
            FirstAttachment = Attachments != null ? Attachments.FirstOrDefault()?.AttachmentFilePath : null;

            Name = NAME;
            ChatName = CHAT_NAME;

            DataSize = GetDataSize();
        }

        /// <summary>
        /// Counts the base size, one DateTime, one byte for IsOur, Name and ChatName; unlike
        /// Message, Text and attachments are not included.
        /// </summary>
        protected override ulong GetDataSize()
        {
            return
                base.GetDataSize()
                + this.SizeOf<DateTime>()
                + 1 // IsOur
                + GetTextSize(Name)
                + GetTextSize(ChatName);
        }

        public override int GetHashCode()
        {
            // Same combination as Message: text (1 when empty), direction and timestamp.
            return (string.IsNullOrEmpty(Text) ? 1 : Text.GetHashCode())
                    ^ (IsOur.GetHashCode())
                    ^ (DateStamp.GetHashCode());
        }



    }

}
