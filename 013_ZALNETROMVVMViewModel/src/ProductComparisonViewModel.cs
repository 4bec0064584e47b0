/*
 * Keeps a list of store purchase options and the chosen option in step with a configuration view
 * model. The list is filled at construction when the configuration is already loaded, and refilled
 * on every ConfigUpdated event; each time, the option with Id 1 is reselected. The buy command
 * records a GUI tracking event and then sends a message to open the URL passed as the command
 * parameter.
 */
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;

using GalaSoft.MvvmLight.Command;
using ZALNETRO.Enums;
using ZALNETRO.MVVM.Messages;
using ZALNETRO.WcfClient;
using ZALNETRO.WcfClient.Contracts;
using ZALNETRO.WcfClient.RecoveryDataServiceReference;
using Ninject;
using Ninject.Extensions.Logging;
using System.Windows.Input;
using ZALNETRO.Utils;

namespace ZALNETRO.MVVM.ViewModel
{
    public sealed class ProductComparisonViewModel : CommonViewModel
    {
        private readonly ITrackingService _trackingService;

        #region Commands

        private ICommand _buyUpgradeCommand;

        #endregion

        #region Properties

        private List<StorePurchaseOption> _options;
        public List<StorePurchaseOption> Options { get { return _options; } set {
            Set(() => Options, ref _options, value);
        } }



        private StorePurchaseOption _selectedOption;
        public StorePurchaseOption SelectedOption
        {
            get { return _selectedOption; }
            set { 
                Set(() => SelectedOption, ref _selectedOption, value); 
            }
        }

        #endregion

        public ProductComparisonViewModel(ILogger logger, ConfigurationViewModel configurationViewModel, ITrackingService trackingService)
            : base(logger)
        {
            _trackingService = trackingService;
            // If the configuration is not loaded yet, Options stays null until the first
            // ConfigUpdated event fills it.
            if (configurationViewModel.IsConfigLoaded)
            {

                // ToList builds a new list, so Set sees a new reference and raises a change
                // notification even when the contents are the same.
                Options = configurationViewModel.StorePurchaseOptions?.ToList();
                ChooseDefaultOption();
            }


            configurationViewModel.ConfigUpdated += (s, e) =>
            {
                Options = configurationViewModel.StorePurchaseOptions?.ToList();
                ChooseDefaultOption();
            };
        }

        private void ChooseDefaultOption()
        {
            if (Options != null)
            {
                // If no option has Id 1, the selection becomes null. When Options is null, the
                // previous selection is left as it was.
                SelectedOption = Options.FirstOrDefault(x => x.Id == 1);
            }
        }

        public ICommand BuyUpgradeCommand
        {
            get
            {
                // The command is built on first access and then reused. Its string parameter is
                // the link that is opened.
                return _buyUpgradeCommand ?? (_buyUpgradeCommand = new RelayCommand<string>(url =>
                {
                    _trackingService.PublishGUIEvent(ApplicationNames.Unknown, "Product comparison", "Buy now", "clicked");
                    MessengerInstance.Send(new OpenInternetLinkMessage(url));
                }));
            }
        }
    }
}
