/*
 * Exception carrying a NotificationProxyError code, thrown when notification proxy client calls
 * return a non-success code.
 */
using ZALNETRO.LibImobileDevice.Common;

namespace ZALNETRO.LibImobileDevice.NotificationProxy
{
    public class NotificationProxyErrorException : ExceptionBase<NotificationProxyError>
    {
        public NotificationProxyErrorException(NotificationProxyError error) : base(error)
        {
        }

        public NotificationProxyErrorException(string message, NotificationProxyError error) : base(message, error)
        {
        }
    }
}
