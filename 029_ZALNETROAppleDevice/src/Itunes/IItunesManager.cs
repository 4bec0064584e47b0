using System.Threading.Tasks;

namespace ZALNETRO.AppleDevice.Itunes
{
    /// <summary>Versions of Apple's Windows software the device connection needs; "Not installed" when absent.</summary>
    public interface IItunesManager
    {
        Task<string> QueryInstalledBonjourVersionAsync();
        Task<string> QueryInstalledAppleMobileDeviceSupportVersionAsync();
    }
}
