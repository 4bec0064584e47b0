/*
 * An empty BasicData subtype for WhatsApp attachments that adds no members or behavior.
 */
namespace ZALNETRO.RecoveryLib.Data
{
    public class WhatsappAttachment : BasicData
    {
        public WhatsappAttachment() { }
    }
}
