using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using ZALNETRO.XMLConfigurator.Models;

namespace ZALNETRO.XMLConfigurator
{

    /// <summary>
    /// This interface is used to decouple the caller from the way the configuration is retrieved
    /// The caller just cares about getting the informations itself
    /// The caller is not concerned about the file to be opened or any other technical details
    /// We need that to unit test the caller without involving a concrete implementation of IConfigurationProvider
    /// </summary>
    public interface IConfigurationProvider
    {
        /// <summary>
        /// Raised once a configuration load finishes, so listeners can refresh after
        /// LoadConfiguration or LoadConfigurationAsync.
        /// </summary>
        event EventHandler ConfigLoaded;
        Configuration Configuration { get; }
        FileInfo IosSignatures { get; }
        FileInfo QueryFile { get; }
        FileInfo AndroidSignatures { get; }
        /// <summary>
        /// Receives the user folder for the provider to work from; callers are expected to call it
        /// before loading.
        /// </summary>
        void Init(DirectoryInfo userFolder);
        /// <summary>
        /// Loads the settings for the given culture, so links and FAQs come back localized for that
        /// language.
        /// </summary>
        void LoadConfiguration(CultureInfo ci);
        Task LoadConfigurationAsync(CultureInfo ci);
        Task<IEnumerable<HomeLink>> GetHomeLinksAsync();
        Task<IEnumerable<SupportLink>> GetSupportLinksAsync();
        Task<IEnumerable<SupportFaq>> GetSupportFaqsAsync();
        Task<IEnumerable<StoreLink>> GetStoreLinksAsync();
        Task<IEnumerable<StorePurchaseOption>> GetStorePurchaseOptionsAsync();
        Task<IEnumerable<SettingLink>> GetSettingLinksAsync();
        Task<EssentialsLinks> GetEssentialsLinksAsync();
        /// <summary>
        /// Returns the version details of the recovery signature files, which carry their update
        /// date.
        /// </summary>
        Task<RecoverySignaturesVersionInfo> GetDefinitionsUpdateDateAsync();
        Task<string> GetAuthentificationTokenId();
        /// <summary>
        /// Limits for calls to the iCloud API: how many attempts to make and the timeout for each,
        /// in milliseconds.
        /// </summary>
        Task<int> GetMaxAttemptsNumberICloudApi();
        Task<int> GetMaxTimeoutICloudApiInMs();
    }
}
