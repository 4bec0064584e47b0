using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZALNETRO.WcfClient.Contracts;
using ZALNETRO.WcfClient.RecoveryDataServiceReference;
using Ninject.Extensions.Logging;

namespace ZALNETRO.MVVM.ViewModel
{
    /// <summary>
    /// The remote configuration (links, FAQs, purchase options) as the service serves it. Init loads it
    /// and asks for the service's ConfigLoaded callback, after which each reload (e.g. a new
    /// culture) refreshes it; ConfigUpdated follows every load.
    /// </summary>
    public class ConfigurationViewModel : CommonViewModel
    {
        private readonly IConsoleUiConfigurationService _configurationService;
        private readonly ICommonService _commonService;

        public ConfigurationViewModel(ILogger logger, IConsoleUiConfigurationService configurationService, ICommonService commonService, ICallbackService callbackService)
            : base(logger)
        {
            _configurationService = configurationService;
            _commonService = commonService;
            // An async lambda handler is async void, so an escaped exception would go to the
            // synchronization context and could end the process; it is logged instead.
            callbackService.ConfigLoaded += async (s, e) =>
            {
                try { await LoadAsync(); }
                catch (Exception ex) { _logger.ErrorException("Reloading the configuration failed.", ex); }
            };
        }

        public event EventHandler ConfigUpdated;

        public bool IsConfigLoaded { get; private set; }
        public string CurrentProductName { get; set; }
        public IEnumerable<HomeLink> HomeLinks { get; private set; }
        public IEnumerable<SupportLink> SupportLinks { get; private set; }
        public IEnumerable<SupportFaq> FaqsLinks { get; private set; }
        public IEnumerable<StoreLink> StoreLinks { get; private set; }
        public IEnumerable<SettingLink> SettingLinks { get; private set; }
        public IEnumerable<StorePurchaseOption> StorePurchaseOptions { get; private set; }
        public EssentialsLinks EssentialsLinks { get; private set; }

        public async Task Init()
        {
            // Registering before the first load means a change signalled during that load still
            // triggers a reload.
            await _commonService.RegisterForCallbackAsync(CallbackType.ConfigLoaded);
            await LoadAsync();
        }

        private async Task LoadAsync()
        {
            // The seven calls run one after another; if one throws, the lists before it are
            // already replaced and the rest keep their old values.
            HomeLinks = await _configurationService.GetHomeLinksAsync();
            SupportLinks = await _configurationService.GetSupportLinksAsync();
            FaqsLinks = await _configurationService.GetSupportFaqsAsync();
            StoreLinks = await _configurationService.GetStoreLinksAsync();
            SettingLinks = await _configurationService.GetSettingLinksAsync();
            StorePurchaseOptions = await _configurationService.GetStorePurchaseOptionsAsync();
            EssentialsLinks = await _configurationService.GetEssentialsLinksAsync();
            // Reached only after all seven calls succeed, so a failed load leaves the flag and
            // raises no ConfigUpdated.
            IsConfigLoaded = true;
            // The setters raise nothing, so an empty name tells bindings that every property
            // changed.
            RaisePropertyChanged(string.Empty);
            ConfigUpdated?.Invoke(this, EventArgs.Empty);
        }
    }
}
