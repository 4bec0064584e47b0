/*
 * Backup sources as combinable bit flags; FromAll sets all three bits, giving value 7.
 */
namespace ZALNETRO.Enums
{
    using System;

    /// <summary>
    ///     Backup source
    /// </summary>
    [Flags]
    public enum BackupSource
    {
        FromCloud = 1,
        FromDevice = 2,
        FromApp = 4,
        FromAll = FromCloud | FromDevice | FromApp,
    }
}
