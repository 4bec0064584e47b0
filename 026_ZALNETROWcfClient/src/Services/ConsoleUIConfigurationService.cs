/*
 * Exposes a configuration service through a plain WcfClientChannel without a callback: it loads
 * localised configuration and fetches links, FAQs, store purchase options, compatible operating
 * systems and version information, and can download a compatibility database. Each method passes a
 * Begin/End operation pair to the one channel made in the constructor. Only LoadConfigurationAsync
 * awaits its call, logs and handles a fault. The other methods return the channel's task directly,
 * so their results and errors reach the caller unchanged.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.ServiceModel;
using System.Threading.Tasks;
using ZALNETRO.WcfClient.Contracts;
using ZALNETRO.WcfClient.RecoveryDataServiceReference;
using ZALNETRO.WcfClient.Utils;
using Ninject.Extensions.Logging;

namespace ZALNETRO.WcfClient.Services
{
    public class ConsoleUIConfigurationService : BaseService,
        IConsoleUiConfigurationService
    {
        /// <summary>
        /// Built once in the constructor and shared by all calls; unlike the duplex channel, it
        /// carries no callback object.
        /// </summary>
        private readonly WcfClientChannel<IConsoleUiConfiguration> _clientProxy;
        #region Constructors

        public ConsoleUIConfigurationService(ILogger logger)
            : base(logger)
        {
            _clientProxy = new WcfClientChannel<IConsoleUiConfiguration>();
        }

        #endregion

        #region Public methods

        public async Task LoadConfigurationAsync(CultureInfo ci)
        {
            // A null culture throws here, before anything is logged or sent.
            _logger.Info("Requested config for {0}.", ci.Name);

            try
            {
                // Only the culture name, such as "en-US", is sent to the service, not the
                // CultureInfo object.
                await _clientProxy.InvokeAsync(channel => channel.BeginLoadConfiguration, channel => channel.EndLoadConfiguration, ci.Name);

                _logger.Info("Config loaded.");
            }
            catch (FaultException<NoInternet> ex)
            {
                // A NoInternet fault is logged as a warning and swallowed, so the returned task
                // still completes successfully and the caller cannot tell that no configuration
                // was loaded; any other exception propagates.
                _logger.WarnException("No internet connection.", ex);
            }
        }

        public Task<RecoverySignaturesVersionInfo> GetDefinitionsUpdateDateAsync()
        {
            // Not awaited here, so a failure reaches the caller only when it awaits the returned
            // task.
            return _clientProxy.InvokeAsync<RecoverySignaturesVersionInfo>(channel => channel.BeginGetDefinitionsUpdateDate, channel => channel.EndGetDefinitionsUpdateDate);
        }

        public Task<IEnumerable<HomeLink>> GetHomeLinksAsync()
        {
            // The service result is typed as IEnumerable, and the link getters below follow the
            // same pattern with their own element types.
            return _clientProxy.InvokeAsync<IEnumerable<HomeLink>>(channel => channel.BeginGetHomeLinks, channel => channel.EndGetHomeLinks);
        }

        public Task<IEnumerable<SupportLink>> GetSupportLinksAsync()
        {
            return _clientProxy.InvokeAsync<IEnumerable<SupportLink>>(channel => channel.BeginGetSupportLinks, channel => channel.EndGetSupportLinks);
        }

        public Task<IEnumerable<SupportFaq>> GetSupportFaqsAsync()
        {
            return _clientProxy.InvokeAsync<IEnumerable<SupportFaq>>(channel => channel.BeginGetSupportFaqs, channel => channel.EndGetSupportFaqs);
        }

        public Task<IEnumerable<StoreLink>> GetStoreLinksAsync()
        {
            return _clientProxy.InvokeAsync<IEnumerable<StoreLink>>(channel => channel.BeginGetStoreLinks, channel => channel.EndGetStoreLinks);
        }

        public Task<IEnumerable<StorePurchaseOption>> GetStorePurchaseOptionsAsync()
        {
            return _clientProxy.InvokeAsync<IEnumerable<StorePurchaseOption>>(channel => channel.BeginGetStorePurchaseOptions, channel => channel.EndGetStorePurchaseOptions);
        }

        public Task<IEnumerable<SettingLink>> GetSettingLinksAsync()
        {
            return _clientProxy.InvokeAsync<IEnumerable<SettingLink>>(channel => channel.BeginGetSettingLinks, channel => channel.EndGetSettingLinks);
        }

        public Task<IEnumerable<Os>> GetCompatibleOsesAsync()
        {
            return _clientProxy.InvokeAsync<IEnumerable<Os>>(channel => channel.BeginGetCompatibleOses, channel => channel.EndGetCompatibleOses);
        }

        public Task<EssentialsLinks> GetEssentialsLinksAsync()
        {
            // The End method here is named EndGetEssentialLinks, while the method and result type
            // use "Essentials".
            return _clientProxy.InvokeAsync<EssentialsLinks>(channel => channel.BeginGetEssentialLinks, channel => channel.EndGetEssentialLinks);
        }

        public Task<VersionInfo> CheckForUpdatedVersionAsync()
        {
            return _clientProxy.InvokeAsync<VersionInfo>(channel => channel.BeginCheckForUpdatedVersion, channel => channel.EndCheckForUpdatedVersion);
        }

        public Task<CompatibilityDbVersionInfo> CheckForCompatibilityDbUpdateAsync()
        {
            return _clientProxy.InvokeAsync<CompatibilityDbVersionInfo>(channel => channel.BeginCheckForCompatibilityDbUpdate, channel => channel.EndCheckForCompatibilityDbUpdate);
        }

        public Task DownloadCompatibilityDbAsync(Uri compatibilityDbFileUrl)
        {
            // The Uri is passed on exactly as given; nothing here checks it or where it came from.
            return _clientProxy.InvokeAsync(channel => channel.BeginDownloadCompatibilityDb, channel => channel.EndDownloadCompatibilityDb, compatibilityDbFileUrl);
        }

        #endregion
    }
}
