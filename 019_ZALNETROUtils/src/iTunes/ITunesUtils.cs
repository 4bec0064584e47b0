using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Win32;

namespace ZALNETRO.Utils.iTunes
{
    /// <summary>
    /// What of Apple's Windows software is installed and running. Where there is no Windows registry,
    /// nothing is found.
    /// </summary>
    public static class ITunesUtils
    {
        public const string NotInstalled = "Not installed";

        private const string UninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
        private const string StorePackagesKey = @"Software\Classes\Local Settings\Software\Microsoft\Windows\CurrentVersion\AppModel\Repository\Packages";

        /// <summary>The DisplayVersion of the installed iTunes, or "Not installed".</summary>
        public static Task<string> QueryInstalledItunesVersionAsync() => QueryInstalledVersionAsync("iTunes");

        /// <summary>The DisplayVersion of the Windows uninstall entry named displayName, or "Not installed".</summary>
        public static Task<string> QueryInstalledVersionAsync(string displayName) => Task.Run(() =>
        {
            try
            {
                foreach (var view in new[] { RegistryView.Registry64, RegistryView.Registry32 })
                {
                    using (var uninstall = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view).OpenSubKey(UninstallKey))
                    {
                        foreach (var name in uninstall?.GetSubKeyNames() ?? new string[0])
                        {
                            using (var entry = uninstall.OpenSubKey(name))
                            {
                                if (entry?.GetValue("DisplayName") as string == displayName && entry.GetValue("DisplayVersion") is string version)
                                    return version;
                            }
                        }
                    }
                }
            }
            catch { }
            return NotInstalled;
        });

        public static Task<bool> CheckIfAppleMobileDeviceServiceIsRunningAsync() =>
            Task.Run(() => Process.GetProcessesByName("AppleMobileDeviceService").Any());

        /// <summary>True when iTunes is installed as a Microsoft Store package for this user.</summary>
        public static Task<bool> IsAppleInstallatedViaMicrosoftStore() => Task.Run(() =>
        {
            try
            {
                using (var packages = Registry.CurrentUser.OpenSubKey(StorePackagesKey))
                {
                    return (packages?.GetSubKeyNames() ?? new string[0]).Any(n => n.StartsWith("AppleInc.iTunes", StringComparison.OrdinalIgnoreCase));
                }
            }
            catch
            {
                return false;
            }
        });
    }
}
