/*
 * Conversation data: a name and the first message date, as text and DateTime.
 */
using System;

namespace ED.Shared.Data.Interfaces
{
	public interface IConversationDataType
	{
		string Name { get; set; }
		string FirstMessageDateStr { get; set; }
		DateTime FirstMessageDate { get; set; }
	}
}
