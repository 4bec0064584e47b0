/*
 * Links one media file path to the message it belongs to. The constructor reuses the message id as
 * its own id with a recovered flag of 0, and keeps the path only when it is non-empty; otherwise
 * AttachmentFilePath stays null.
 */
using System;

namespace ED.Shared.Data
{
    [Serializable]
    [ProtoBuf.ProtoContract]
    public class MessageAttachment : BasicData
    {
        [ProtoBuf.ProtoMember(3)]
        public long MessageId { get; set; }

        [ProtoBuf.ProtoMember(4)]
        public string AttachmentFilePath { get; private set; }


        public MessageAttachment() { }
        public MessageAttachment(string ZMEDIA_LOCAL_PATH, long FK_MESSAGE_ID)
            :base(FK_MESSAGE_ID, 0)
        {
            MessageId = FK_MESSAGE_ID;

            if (!string.IsNullOrEmpty(ZMEDIA_LOCAL_PATH))
            {
                AttachmentFilePath = ZMEDIA_LOCAL_PATH;
            }
        }
    }
}
