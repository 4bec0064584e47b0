/*
 * Declares two asynchronous service contracts. ICommonService covers setup, callback registration,
 * device listing, window visibility requests and a liveness ping. IConsoleUiConfigurationService
 * covers loading culture-specific configuration, fetching link and FAQ lists, and checking for and
 * downloading application and compatibility-database updates. Every member returns a Task, so
 * callers learn of completion or failure by awaiting it.
 */
using ZALNETRO.WcfClient.RecoveryDataServiceReference;
using ZALNETRO.Enums;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace ZALNETRO.WcfClient.Contracts
{
    /// <summary>
    /// Common contract
    /// </summary>
    public interface ICommonService
    {
        Task InitAsync(DirectoryInfo userFolder);
        Task RegisterForCallbackAsync(CallbackType type);
        /// <summary>
        /// GetDevices lacks the Async suffix but still returns a Task, like the two Request methods
        /// below it.
        /// </summary>
        Task<IEnumerable<Device>> GetDevices(DeviceType deviceType);
        Task UnregisterForAppUpdatesAsync();
        Task RequestConsoleChangeVisibility(bool isVisible);
        Task RequestRecoveryToolChangeVisibility(bool isVisible);
        Task<bool> PingAsync();
    }

    public interface IConsoleUiConfigurationService
    {
        Task LoadConfigurationAsync(System.Globalization.CultureInfo ci);
        Task<RecoverySignaturesVersionInfo> GetDefinitionsUpdateDateAsync();
        Task<IEnumerable<HomeLink>> GetHomeLinksAsync();
        Task<IEnumerable<SupportLink>> GetSupportLinksAsync();
        Task<IEnumerable<SupportFaq>> GetSupportFaqsAsync();
        Task<IEnumerable<StoreLink>> GetStoreLinksAsync();
        Task<IEnumerable<StorePurchaseOption>> GetStorePurchaseOptionsAsync();
        Task<IEnumerable<SettingLink>> GetSettingLinksAsync();
        Task<IEnumerable<Os>> GetCompatibleOsesAsync();
        Task<EssentialsLinks> GetEssentialsLinksAsync();

        Task<VersionInfo> CheckForUpdatedVersionAsync();
        Task<CompatibilityDbVersionInfo> CheckForCompatibilityDbUpdateAsync();
        Task DownloadCompatibilityDbAsync(System.Uri fileUri);
    }
}
