using System.Threading.Tasks;
using ZALNETRO.Utils.iTunes;

namespace ZALNETRO.AppleDevice.Itunes
{
    /// <summary>Reads the Windows uninstall entries through ITunesUtils.</summary>
    public class ItunesManager : IItunesManager
    {
        public Task<string> QueryInstalledBonjourVersionAsync() => ITunesUtils.QueryInstalledVersionAsync("Bonjour");

        public Task<string> QueryInstalledAppleMobileDeviceSupportVersionAsync() => ITunesUtils.QueryInstalledVersionAsync("Apple Mobile Device Support");
    }
}
