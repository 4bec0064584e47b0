using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace ZALNETRO.Utils
{
    public static class SysUtil
    {
        public enum SoftwareArchitecture
        {
            x86,
            x64
        }

        /// <summary>Bitness of this process (not of the OS).</summary>
        public static SoftwareArchitecture ProgramBits => Environment.Is64BitProcess ? SoftwareArchitecture.x64 : SoftwareArchitecture.x86;

        /// <summary>
        /// Key: the OS product name (the platform name where Windows' name can't be read); Value: its version.
        /// </summary>
        public static KeyValuePair<string, string> GetOSVersionAndCaption()
        {
            string caption = null;
            try
            {
                caption = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion", "ProductName", null) as string;
            }
            catch { }
            return new KeyValuePair<string, string>(caption ?? Environment.OSVersion.Platform.ToString(), Environment.OSVersion.Version.ToString());
        }
    }
}
