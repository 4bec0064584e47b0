/*
 * Holds one Viber chat's contact phone, name and group name, and sizes it from those three
 * strings.
 */
using ED.Shared.Data.Interfaces;
using System;

namespace ED.Shared.Data
{
    public class ViberConversation : BasicData, IConversationDataType
    {

        public string Name { get; set; }
        public string Phone { get; set; }
        public string GroupChatName { get; set; }

        /// <summary>
        /// Neither first-message property is set by the constructor or counted in GetDataSize, and
        /// the class has no parameterless constructor.
        /// </summary>
        public string FirstMessageDateStr { get; set; }

        public DateTime FirstMessageDate { get; set; }

        public ViberConversation(long id, bool isRemoved, string phone, string name, string groupChatName)
            : base(id, isRemoved)
        {
            Phone = phone;
            Name = name;
            GroupChatName = groupChatName;
            DataSize = GetDataSize();
        }

        protected override ulong GetDataSize()
        {
            return
                base.GetDataSize()
                + GetTextSize(Name)
                + GetTextSize(Phone)
                + GetTextSize(GroupChatName);
        }
    }
}
