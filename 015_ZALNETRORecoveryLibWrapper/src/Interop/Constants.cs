/*
 * Holds the relative path of the recovery DLL, inside a lib folder.
 */
namespace ZALNETRO.RecoveryLibWrapper.Interop
{
    internal static class Constants
    {
        internal const string RecoveryDllName = @"lib\recovery_library.dll";
    }
}
