/*
 * Message with no data; its type alone is the signal.
 */
namespace ED.Shared.Messages
{
    public class GoBackToFirstStepOfTabMessage
    {
        public GoBackToFirstStepOfTabMessage()
        {
        }
    }
}
