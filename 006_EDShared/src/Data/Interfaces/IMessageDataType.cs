/*
 * Contract for a message record: id, removal flag, timestamp, owning conversation id and text. It
 * also carries the first attachment and the sender's profile picture, each as a descriptor plus a
 * loaded value.
 */
using System;

namespace ED.Shared.Data.Interfaces
{
	public interface IMessageDataType
	{
		long Id { get; set; }
		Boolean IsRemoved { get; set; }
		DateTime DateStamp { get; set; }
		long ConversationId { get; set; }
		string Text { get; set; }

		string FirstAttachmentSHA1BackupPath { get; set; }

		MessageAttachementDescriptor FirstAttachmentDescription { get; set; }
		Photo FirstAttachment { get; set; }

		MessageContactProfilePictureDescriptor ProfileImageAttachmentDescription { get; set; }
		string ProfileImage { get; set; }
	}
}
