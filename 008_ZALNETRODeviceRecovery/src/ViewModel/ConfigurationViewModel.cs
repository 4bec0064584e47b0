using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using ZALNETRO.MVVM.ViewModel;
using ZALNETRO.XMLConfigurator;
using ZALNETRO.XMLConfigurator.Models;
using Ninject.Extensions.Logging;

namespace ZALNETRO.DeviceRecovery.ViewModel
{
    /// <summary>
    /// The recovery tool's remote configuration (links) over 020's IConfigurationProvider; the console's
    /// ConfigurationViewModel (013) reads the same over the WCF service.
    /// </summary>
    public class ConfigurationViewModel : CommonViewModel
    {
        private readonly IConfigurationProvider _configurationProvider;
        private CultureInfo _selectedCulture;

        public ConfigurationViewModel(ILogger logger, IConfigurationProvider configurationProvider) : base(logger)
        {
            _configurationProvider = configurationProvider;
        }

        public IEnumerable<SupportLink> SupportLinks { get; private set; } = new SupportLink[0];
        public EssentialsLinks EssentialsLinks { get; private set; }

        /// <summary>Loads the configuration of this culture, then its links.</summary>
        public CultureInfo SelectedCulture
        {
            get => _selectedCulture;
            set
            {
                _selectedCulture = value;
                LoadAsync(value).ContinueWith(t => _logger.ErrorException("Loading the configuration failed.", t.Exception), TaskContinuationOptions.OnlyOnFaulted);
            }
        }

        public Task Init() => LoadLinksAsync();

        private async Task LoadAsync(CultureInfo culture)
        {
            try
            {
                await _configurationProvider.LoadConfigurationAsync(culture);
            }
            finally
            {
                // Offline, the cached configuration the provider still read is used.
                await LoadLinksAsync();
            }
        }

        private async Task LoadLinksAsync()
        {
            SupportLinks = await _configurationProvider.GetSupportLinksAsync() ?? new SupportLink[0];
            EssentialsLinks = await _configurationProvider.GetEssentialsLinksAsync();
            RaisePropertyChanged(string.Empty);
        }
    }
}
