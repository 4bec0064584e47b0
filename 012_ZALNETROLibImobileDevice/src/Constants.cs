/*
 * Relative paths to the native libraries named by the DllImport attributes.
 */
namespace ZALNETRO.LibImobileDevice;

internal static class Constants
{
    internal const string MobileDllName = "lib\\imobiledevice\\libimobiledevice-1.0.dll";
    internal const string PlistDllName = "lib\\imobiledevice\\libplist-2.0.dll";
}
