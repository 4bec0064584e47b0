/*
 * Carries no data; receiving this type is itself the signal.
 */
namespace ZALNETRO.DeviceRecovery.Messages
{
    internal class GoBackToFirstStepOfTabMessage
    {
        public GoBackToFirstStepOfTabMessage()
        {
        }
    }
}
