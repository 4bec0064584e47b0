/*
 * Enums for a message's direction (incoming or outgoing) and content kind (text or image).
 */
namespace ED.Shared.Controls
{
	public enum MessageDirection
	{
		Incoming,
		Outgoing
	};

	public enum MessageType
	{
		Text,
		Image
	}
}
