/*
 * Holds one conversation record by id and name; its size estimate is the base 8 bytes plus the
 * UTF-16 bytes of Name.
 */
using System;
using ED.Shared.Data.Interfaces;

namespace ED.Shared.Data
{
    public class KikConversation : BasicData, IConversationDataType
    {
        public string Name { get; set; }
        public string FirstMessageDateStr { get; set; }
        public DateTime FirstMessageDate { get; set; }

        public KikConversation(long id, bool isRemoved, string name) : base(id, isRemoved)
        {
            Name = name;
            DataSize = GetDataSize();
        }
        protected override ulong GetDataSize()
        {
            return base.GetDataSize() + GetTextSize(Name);
        }
    }
}
