/*
 * Two phone number kinds with fixed numeric values, Mobile 0 and Landline 1.
 */
namespace ZALNETRO.RecoveryLib.Data
{
    public enum PhoneType
    {
        Mobile = 0,
        Landline = 1
    }
}
