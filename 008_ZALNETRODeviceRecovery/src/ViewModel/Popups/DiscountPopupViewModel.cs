/*
 * Backs a discount offer dialog. When it loads, it formats four display strings with the
 * configured discount percentage. Accepting builds a link from the configured discount link plus a
 * UTM postfix and asks the messenger to open it. It then publishes two analytics events and closes
 * with true. Declining publishes a negative discount status and closes with false. Closing plainly
 * sets false without sending analytics.
 */
using GalaSoft.MvvmLight.CommandWpf;
using ZALNETRO.MVVM.Messages;
using ZALNETRO.MVVM.ViewModel;
using ZALNETRO.Tracking;
using ZALNETRO.XMLConfigurator;
using MvvmDialogs;
using Ninject.Extensions.Logging;
using System.Threading.Tasks;
using System.Windows.Input;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups
{
    public class DiscountPopupViewModel : CommonDialogViewModel, IModalDialogViewModel
    {
        private readonly ConfigurationViewModel _configurationViewModel;
        private readonly IMixPanelAnalyticsApi _mixPanelAnalyticsApi;

        /// <summary>
        /// Exposed publicly for binding, and also used by the buy command to build the link
        /// postfix.
        /// </summary>
        public ILicenseInfoViewModel LicenseInfoViewModel { get; }

        private ICommand _closeCommand;
        private RelayCommand<MixpanelEventViewModel> _buyNowWithDiscountCommand;
        private string _discountPopupTitle;
        private string _discountPopupSubtitle;
        private string _discountButtonContent;
        private string _discountImageAbovePictureContent;
        private RelayCommand<MixpanelEventViewModel> _noDiscount;

        public string DiscountPopupTitle
        {
            get { return _discountPopupTitle; }
            set { Set(() => DiscountPopupTitle, ref _discountPopupTitle, value); }

        }

        public string DiscountPopupSubtitle
        {
            get { return _discountPopupSubtitle; }
            set { Set(() => DiscountPopupSubtitle, ref _discountPopupSubtitle, value); }

        }

        public string DiscountButtonContent
        {
            get { return _discountButtonContent; }
            set { Set(() => DiscountButtonContent, ref _discountButtonContent, value); }

        }

        public string DiscountImageAbovePictureContent
        {
            get { return _discountImageAbovePictureContent; }
            set { Set(() => DiscountImageAbovePictureContent, ref _discountImageAbovePictureContent, value); }

        }

        #region Commands

        public ICommand CloseCommand
        {
            get
            {
                return _closeCommand ?? (_closeCommand =
                    new RelayCommand(() =>
                    {
                        DialogResult = false;
                    }));
            }
        }

        public RelayCommand<MixpanelEventViewModel> BuyNowWithDiscountCommand
        {
            get
            {
                return _buyNowWithDiscountCommand ?? (_buyNowWithDiscountCommand =
                    new RelayCommand<MixpanelEventViewModel>(async value =>
                    {
                        // If no discount link is configured, no link is opened and no analytics
                        // are sent, but the dialog still closes with true below.
                        string discountLink = _configurationViewModel.EssentialsLinks.DiscountLink;
                        if (discountLink != null)
                        {
                            // The postfix is appended with plain string concatenation, and no
                            // separator is added here.
                            var linkPostfix = LicenseInfoViewModel.GetUtmLink();

                            MessengerInstance.Send(new OpenInternetLinkMessage(discountLink + linkPostfix));

                            // The command parameter is dereferenced without a null check, so the
                            // view must pass a MixpanelEventViewModel.
                            await _mixPanelAnalyticsApi.PublishGUIControlEvent(value.ApplicationName, value.PageName, value.ControlName, value.Action);
                            // Records the accepted offer as true with 0 as the second argument.
                            // The decline path sends the same call with false.
                            await _mixPanelAnalyticsApi.PublishDiscountStatusEvent(true, 0);
                        }

                        // This runs only after both analytics awaits finish, so the dialog stays
                        // open until they complete.
                        DialogResult = true;
                    }));
            }
        }

        #endregion

        #region Overrides of CommonDialogViewModel
        protected override Task ExecuteOnLoad()
        {
            // The same percentage string becomes {0} in four localized templates. For example, a
            // value of "30" puts 30 into the title, headline, button and badge texts.
            string discountPercentage = _configurationViewModel.EssentialsLinks.DiscountPercentage;
            DiscountPopupTitle = string.Format(GetLocalizedString("DiscountPopupMainTitle"), discountPercentage);
            DiscountPopupSubtitle = string.Format(GetLocalizedString("DiscountPopupMainHeadline"), discountPercentage);
            DiscountButtonContent = string.Format(GetLocalizedString("DiscountPopupBtnYes"), discountPercentage);
            DiscountImageAbovePictureContent = string.Format(GetLocalizedString("DiscountPopupPercentageOff"), discountPercentage);

            // Completes through the base implementation rather than returning a finished task
            // directly.
            return base.ExecuteOnLoad();
        }
        #endregion

        public RelayCommand<MixpanelEventViewModel> NoDiscount
        {
            get
            {
                return _noDiscount ?? (_noDiscount =
                    new RelayCommand<MixpanelEventViewModel>(async (value) =>
                    {
                        // The dialog closes only after this event has been awaited.
                        await _mixPanelAnalyticsApi.PublishDiscountStatusEvent(false, 0);
                        DialogResult = false;
                    }));
            }
        }

        public DiscountPopupViewModel(ILogger logger, ILicenseInfoViewModel licenseInfoViewModel, ConfigurationViewModel configurationViewModel, IMixPanelAnalyticsApi mixPanelAnalyticsApi)
            : base(logger)
        {
            LicenseInfoViewModel = licenseInfoViewModel;
            _configurationViewModel = configurationViewModel;
            _mixPanelAnalyticsApi = mixPanelAnalyticsApi;
        }

    }
}
