/*
 * An empty message class whose type alone carries the meaning.
 */
namespace ZALNETRO.DeviceRecovery.Messages
{
    public class RefreshTranslations
    {
        public RefreshTranslations()
        {
        }
    }
}
