/*
 * Declares a BasicData subtype that has no members of its own and only a parameterless
 * constructor.
 */
namespace ED.Shared.Data
{
    public class SmsAttachment : BasicData
    {
        public SmsAttachment() { }
    }
}
