using System.Threading.Tasks;
using Microsoft.Win32;
using ZALNETRO.Utils.iTunes;

namespace ZALNETRO.AppleDevice.Itunes
{
    /// <summary>Reads the Windows uninstall entries (64- and 32-bit views).</summary>
    public class ItunesManager : IItunesManager
    {
        private const string UninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";

        public Task<string> QueryInstalledBonjourVersionAsync() => Task.Run(() => InstalledVersion("Bonjour"));

        public Task<string> QueryInstalledAppleMobileDeviceSupportVersionAsync() => Task.Run(() => InstalledVersion("Apple Mobile Device Support"));

        private static string InstalledVersion(string displayName)
        {
            try
            {
                foreach (var view in new[] { RegistryView.Registry64, RegistryView.Registry32 })
                using (var uninstall = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view).OpenSubKey(UninstallKey))
                    foreach (var name in uninstall?.GetSubKeyNames() ?? new string[0])
                    using (var entry = uninstall.OpenSubKey(name))
                        if (entry?.GetValue("DisplayName") as string == displayName && entry.GetValue("DisplayVersion") is string version)
                            return version;
            }
            catch
            {
                // No readable registry: nothing is installed.
            }
            return ITunesUtils.NotInstalled;
        }
    }
}
