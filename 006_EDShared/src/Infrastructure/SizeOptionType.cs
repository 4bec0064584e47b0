/*
 * Size filter choice: no limit, below a value, or above a value.
 */
namespace ED.Shared.Infrastructure
{
	public enum SizeOptionType
	{
		Any,
		LessThan,
		MoreThan
	}
}
