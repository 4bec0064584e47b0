/*
 * Exception carrying a BackupError code; its Message comes from ExceptionBase, with an optional
 * caller text appended after the code.
 */
using ZALNETRO.LibImobileDevice.Common;

namespace ZALNETRO.LibImobileDevice.Backup
{
    public class BackupErrorException : ExceptionBase<BackupError>
    {
        public BackupErrorException(BackupError error) : base(error)
        {
        }

        public BackupErrorException(string message, BackupError error) : base(message, error)
        {
        }
    }
}
