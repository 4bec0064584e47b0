/*
 * Lock operations handed unchanged to afc_file_lock by AfcFile's lock methods.
 */
namespace ZALNETRO.LibImobileDevice.Afc
{
    public enum LockOperation
    {
        Shared = 5,
        Exclusive = 6,
        Unlock = 12,
    }
}
