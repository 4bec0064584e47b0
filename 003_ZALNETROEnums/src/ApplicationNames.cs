/*
 * Application names numbered from 0 in declared order; Unknown, the last, is 5.
 */
namespace ZALNETRO.Enums
{
    /// <summary>
    ///     App Enum.
    /// </summary>
    public enum ApplicationNames
    {
        IosRecovery, //0
        Eraser,
        Console,
        AndroidRecovery,
        SdCardRecovery,
        Unknown,
    }
}
