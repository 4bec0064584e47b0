/*
 * Exception carrying a LockdownError code, thrown by the lockdown client and by service start
 * failures.
 */
using ZALNETRO.LibImobileDevice.Common;

namespace ZALNETRO.LibImobileDevice.Lockdown
{
    public class LockdownErrorException : ExceptionBase<LockdownError>
    {
        public LockdownErrorException(LockdownError error) : base(error)
        {
        }

        public LockdownErrorException(string message, LockdownError error) : base(message, error)
        {
        }
    }
}
