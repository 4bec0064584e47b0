/*
 * Media data: a numeric id paired with its media descriptor.
 */
namespace ED.Shared.Data.Interfaces
{
	public interface IMediaDataType
	{
		long Id { get; set; }
		MediaDescriptor MediaDescription { get; set; }
	}
}
