using Microsoft.Win32;

namespace ZALNETRO.Utils
{
    /// <summary>
    /// Values under HKEY_CURRENT_USER; a missing key or value reads as null.
    /// </summary>
    public static class RegistryUtils
    {
        public static object GetKeyValueHKCU(string key, string name)
        {
            using (var regKey = Registry.CurrentUser.OpenSubKey(key))
            {
                return regKey?.GetValue(name);
            }
        }

        public static void CreateOrUpdateHKCU(string key, string name, object value)
        {
            using (var regKey = Registry.CurrentUser.CreateSubKey(key))
            {
                // CreateSubKey opens the key or creates the whole path; the registry value kind
                // follows the runtime type of value.
                regKey.SetValue(name, value);
            }
        }

        /// <summary>
        /// Same values as the HKCU methods; these two only forward to them.
        /// </summary>
        public static object GetKeyValueFromRegistry(string key, string name) => GetKeyValueHKCU(key, name);

        public static void CreateOrUpdateKeyInRegistry(string key, string name, object value) => CreateOrUpdateHKCU(key, name, value);
    }
}
