/*
 * Drives the store tab: it holds one purchase option per license mode (Single, Multi,
 * Professional), a selected variation for each, and commands that open a buy or upgrade link
 * through the messenger. Whenever configuration updates, the three options are refilled from
 * StorePurchaseOptions by mode. On load, or when an UpdateStoreTabPurchaseOptionsMessage arrives,
 * each selection is reset to the first variation the current license allows, falling back to the
 * first variation. CanExecuteBuyUpgrade drives both that preselection and whether each buy command
 * is enabled. Button, link and tab clicks are reported to the tracking service.
 */
using GalaSoft.MvvmLight.CommandWpf;
using ZALNETRO.Console.Messages;
using ZALNETRO.Enums;
using ZALNETRO.Infrastructure.Data;
using ZALNETRO.MVVM.Messages;
using ZALNETRO.MVVM.ViewModel;
using ZALNETRO.WcfClient;
using ZALNETRO.WcfClient.Contracts;
using ZALNETRO.WcfClient.RecoveryDataServiceReference;
using Ninject.Extensions.Logging;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace ZALNETRO.Console.ViewModel.Tabs
{
    public class StoreTabViewModel : TabWithInetCheckBase<StoreLinkType>
    {
        private readonly ConfigurationViewModel _configurationViewModel;
        private readonly ITrackingService _trackingService;

        private ICommand _openCompatibilityScreenCommand;
        private ICommand _showComparisonScreenCommand;
        private ICommand _continueFreeTrialCommand;
        /// <summary>
        /// Filled only by the ConfigUpdated handler; each stays null when configuration has no
        /// option of that mode, which disables the matching buy command.
        /// </summary>
        private StorePurchaseOption _singleItem;
        private StorePurchaseOption _multiItem;
        private StorePurchaseOption _professionalItem;

        public LicenseInfoViewModel LicenseInfoViewModel { get; }

        public ProductComparisonViewModel ProductComparisonViewModel { get; }

        public ICommand OpenCompatibilityScreenCommand
        {
            get
            {
                // Created on first read and cached, so every binding gets the same command
                // instance.
                return _openCompatibilityScreenCommand ?? (_openCompatibilityScreenCommand = new RelayCommand(
                    () => MessengerInstance.Send(new OpenPopupMessage(OpenPopupMessage.PopupType.Compatibility))));
            }
        }

        public ICommand ShowComparisonScreenCommand
        {
            get
            {
                return _showComparisonScreenCommand ??
                       (_showComparisonScreenCommand = new RelayCommand(
                           () =>
                           {
                               // Compare mode stays on until ContinueFreeTrialCommand or the next
                               // tab load turns it off.
                               IsCompareMode = true;
                               _trackingService.PublishGUIEvent(ApplicationNames.Console, "Store", "Compare", "clicked");
                           }));
            }
        }

        public ICommand ContinueFreeTrialCommand
        {
            get
            {
                return _continueFreeTrialCommand ??
                       (_continueFreeTrialCommand = new RelayCommand(
                           () =>
                           {
                               IsCompareMode = false;
                               MessengerInstance.Send(new OpenPopupMessage(OpenPopupMessage.PopupType.Home));
                           }));
            }
        }

        public StorePurchaseOption SingleItem
        {
            get { return _singleItem; }
            set { Set(() => SingleItem, ref _singleItem, value); }
        }

        public StorePurchaseOption MultiItem
        {
            get { return _multiItem; }
            set { Set(() => MultiItem, ref _multiItem, value); }
        }

        public StorePurchaseOption ProfessionalItem
        {
            get { return _professionalItem; }
            set { Set(() => ProfessionalItem, ref _professionalItem, value); }
        }

        private StorePurchaseOptionVariation _selectedSingleItem;
        private StorePurchaseOptionVariation _selectedMultiItem;
        private StorePurchaseOptionVariation _selectedProfessionalItem;
        private ICommand _buyUpgradeSingleItemCommand;
        private ICommand _buyUpgradeMultiItemCommand;
        private ICommand _buyUpgradeProfessionalItemCommand;

        public StorePurchaseOptionVariation SelectedSingleItem
        {
            get { return _selectedSingleItem; }
            set
            {
                // Set returns false when the value is unchanged, so the upgrade flag is re-raised
                // only on a real change.
                if (!Set(() => SelectedSingleItem, ref _selectedSingleItem, value))
                {
                    return;
                }

                RaisePropertyChanged(() => ShowSingleItemUpgrade);
            }
        }

        public StorePurchaseOptionVariation SelectedMultiItem
        {
            get { return _selectedMultiItem; }
            set
            {
                if (!Set(() => SelectedMultiItem, ref _selectedMultiItem, value))
                {
                    return;
                }

                RaisePropertyChanged(() => ShowMultiItemUpgrade);
            }
        }

        public StorePurchaseOptionVariation SelectedProfessionalItem
        {
            get { return _selectedProfessionalItem; }
            set
            {
                if (!Set(() => SelectedProfessionalItem, ref _selectedProfessionalItem, value))
                {
                    return;
                }

                RaisePropertyChanged(() => ShowProfessionalItemUpgrade);
            }
        }

        /// <summary>
        /// Not stored but recomputed on every read from FindUpgradeOption, so the selection setters
        /// and UpdatePurchaseOptionsSelections must raise its change notification themselves.
        /// </summary>
        public bool ShowSingleItemUpgrade
        {
            get
            {
                var option = LicenseInfoViewModel.FindUpgradeOption();
                // Both sides must be non-null, so two missing values never count as a match.
                return SelectedSingleItem != null && option != null && option == SelectedSingleItem;
            }
        }

        public bool ShowMultiItemUpgrade
        {
            get
            {
                var option = LicenseInfoViewModel.FindUpgradeOption();
                return SelectedMultiItem != null && option != null && option == SelectedMultiItem;
            }
        }

        public bool ShowProfessionalItemUpgrade
        {
            get
            {
                var option = LicenseInfoViewModel.FindUpgradeOption();
                return SelectedProfessionalItem != null && option != null && option == SelectedProfessionalItem;
            }
        }

        private bool _isCompareMode;

        public bool IsCompareMode
        {
            get { return _isCompareMode; }
            set { Set(() => IsCompareMode, ref _isCompareMode, value); }
        }

        public ICommand BuyUpgradeSingleItemCommand
        {
            get
            {
                return _buyUpgradeSingleItemCommand ?? (_buyUpgradeSingleItemCommand = new RelayCommand(() =>
                    {
                        // The event label is built from the upgrade flag, e.g. "Single Upgrade" or
                        // "Single Buy now", and the same flag then chooses which link is opened.
                        _trackingService.PublishGUIEvent(ApplicationNames.Console, "Store", "Single " + (ShowSingleItemUpgrade ? "Upgrade" : "Buy now"), "clicked");
                        OpenBuyUpgradeLink(SelectedSingleItem, ShowSingleItemUpgrade);
                    },
                    () => CanExecuteBuyUpgrade(SingleItem, SelectedSingleItem))
                );
            }
        }

        public ICommand BuyUpgradeMultiItemCommand
        {
            get
            {
                return _buyUpgradeMultiItemCommand ?? (_buyUpgradeMultiItemCommand = new RelayCommand(() =>
                    {
                        _trackingService.PublishGUIEvent(ApplicationNames.Console, "Store", "Multi " + (ShowMultiItemUpgrade ? "Upgrade" : "Buy now"), "clicked");
                        OpenBuyUpgradeLink(SelectedMultiItem, ShowMultiItemUpgrade);
                    },
                    () => CanExecuteBuyUpgrade(MultiItem, SelectedMultiItem))
                );
            }
        }

        public ICommand BuyUpgradeProfessionalItemCommand
        {
            get
            {
                return _buyUpgradeProfessionalItemCommand ?? (_buyUpgradeProfessionalItemCommand = new RelayCommand(() =>
                    {
                        _trackingService.PublishGUIEvent(ApplicationNames.Console, "Store", "Professional " + (ShowProfessionalItemUpgrade ? "Upgrade" : "Buy now"), "clicked");
                        OpenBuyUpgradeLink(SelectedProfessionalItem, ShowProfessionalItemUpgrade);
                    },
                    () => CanExecuteBuyUpgrade(ProfessionalItem, SelectedProfessionalItem))
                );
            }
        }

        /// <summary>
        /// Decides if a variation of an option may be bought. In trial mode everything is allowed.
        /// With a lifetime license only a higher tier is allowed: Single never, Multi only from
        /// Single, Professional from Single or Multi. Otherwise a higher tier is allowed with any
        /// variation and the same tier only with variation Id 1. Example: a non-lifetime Multi
        /// license allows Multi with Id 1 but not Id 2, and allows Professional with any variation.
        /// A mode outside the three throws, also during preselection.
        /// </summary>
        private bool CanExecuteBuyUpgrade(StorePurchaseOption option, StorePurchaseOptionVariation selectedVariant)
        {
            // A null option or selection, e.g. before configuration arrives, keeps the command
            // disabled instead of failing.
            if (LicenseInfoViewModel == null ||
                option == null ||
                selectedVariant == null)
            {
                return false;
            }

            if (LicenseInfoViewModel.IsTrialMode)
            {
                return true;
            }

            var isLifetime = LicenseInfoViewModel.IsLifetime;
            var currentLicenceMode = LicenseInfoViewModel.Mode;

            if (isLifetime)
            {
                switch (option.Mode)
                {
                    case LicenseMode.Single:
                        return false;
                    case LicenseMode.Multi:
                        return currentLicenceMode == LicenseMode.Single;
                    case LicenseMode.Professional:
                        return currentLicenceMode == LicenseMode.Single || currentLicenceMode == LicenseMode.Multi;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            switch (option.Mode)
            {
                case LicenseMode.Single:
                    // Only a Single license may buy Single again, and only variation Id 1; Multi
                    // and Professional licenses get false.
                    return currentLicenceMode == LicenseMode.Single && selectedVariant.Id == 1;
                case LicenseMode.Multi:
                    // && binds tighter than ||, so this reads Single || (Multi && Id == 1).
                    return currentLicenceMode == LicenseMode.Single ||
                           currentLicenceMode == LicenseMode.Multi && selectedVariant.Id == 1;
                case LicenseMode.Professional:
                    switch (currentLicenceMode)
                    {
                        case LicenseMode.Single:
                        case LicenseMode.Multi:
                            return true;
                    }
                    // Reached only when the current mode is neither Single nor Multi, so only a
                    // Professional license with variation Id 1 passes.
                    return currentLicenceMode == LicenseMode.Professional && selectedVariant.Id == 1;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void OpenBuyUpgradeLink(StorePurchaseOptionVariation selectedVariant, bool isUpgrade)
        {
            // The flag passed in comes from the matching Show...Upgrade property, so a variation
            // that is the license's upgrade option opens UpgradeLink and any other opens BuyLink.
            var link = isUpgrade ? selectedVariant.UpgradeLink : selectedVariant.BuyLink;
            MessengerInstance.Send(new OpenInternetLinkMessage(link));
        }

        public StoreTabViewModel(ILogger logger, LicenseInfoViewModel licenseInfoViewModel, ConfigurationViewModel configurationViewModel, ProductComparisonViewModel productComparisonViewModel, ITrackingService trackingService)
            : base(logger)
        {
            _configurationViewModel = configurationViewModel;
            _trackingService = trackingService;
            LicenseInfoViewModel = licenseInfoViewModel;
            ProductComparisonViewModel = productComparisonViewModel;

            // Only the options are refreshed here; selections are recomputed on load or on
            // UpdateStoreTabPurchaseOptionsMessage, so until then they may still point at
            // variations of the previous options.
            configurationViewModel.ConfigUpdated += (s, e) =>
            {
                SingleItem = _configurationViewModel.StorePurchaseOptions.FirstOrDefault(o => o.Mode == LicenseMode.Single);
                MultiItem = _configurationViewModel.StorePurchaseOptions.FirstOrDefault(o => o.Mode == LicenseMode.Multi);
                ProfessionalItem = _configurationViewModel.StorePurchaseOptions.FirstOrDefault(o => o.Mode == LicenseMode.Professional);
            };

            // Registered with this view model as recipient, letting other parts of the console
            // request a fresh preselection.
            MessengerInstance.Register<UpdateStoreTabPurchaseOptionsMessage>(this, m =>
            {
                UpdatePurchaseOptionsSelections();
            });
        }

        private void UpdatePurchaseOptionsSelections()
        {
            // Order matters: each selection setter already raises its own upgrade flag when the
            // value changes.
            SelectedSingleItem = ChooseFirstAvailableOption(SingleItem);
            SelectedMultiItem = ChooseFirstAvailableOption(MultiItem);
            SelectedProfessionalItem = ChooseFirstAvailableOption(ProfessionalItem);
            // Raised again even when no selection changed, because the license state read by
            // FindUpgradeOption may have changed while Set skipped its notification.
            RaisePropertyChanged(() => ShowSingleItemUpgrade);
            RaisePropertyChanged(() => ShowMultiItemUpgrade);
            RaisePropertyChanged(() => ShowProfessionalItemUpgrade);
        }

        private StorePurchaseOptionVariation ChooseFirstAvailableOption(StorePurchaseOption storePurchaseOption)
        {
            // Takes the first variation that passes CanExecuteBuyUpgrade, else the first variation
            // at all. Example: for a non-lifetime Multi license and Multi variations with Id 1
            // then Id 2, the Id 1 one is chosen; under a lifetime license, where Single never
            // passes, the first Single variation is still selected but its command stays disabled.
            // A null option or empty list yields null.
            return storePurchaseOption?.Variations.FirstOrDefault(variant => CanExecuteBuyUpgrade(storePurchaseOption, variant))
                   ?? storePurchaseOption?.Variations.FirstOrDefault();
        }

        /// <summary>
        /// The store tab reports 3 and the support tab 2.
        /// </summary>
        public override int Order => 3;

        protected override async Task ExecuteOnLoad()
        {
            // Base loading runs first, then every load leaves compare mode and recomputes the
            // selections against the current license.
            await base.ExecuteOnLoad();

            IsCompareMode = false;
            UpdatePurchaseOptionsSelections();
        }

        protected override string GetLink(StoreLinkType linkType)
        {
            // The click is tracked before the lookup, so it is reported even when no link is
            // found.
            _trackingService.PublishGUIEvent(ApplicationNames.Console, "Store", linkType.ToString(), "clicked");
            var link = _configurationViewModel.StoreLinks.FirstOrDefault(l => l.Type == linkType);
            // An unknown link type yields an empty string rather than null.
            return link?.Link ?? string.Empty;
        }

        public override void OnTabEntered()
        {
            // Only tracking happens on entry; selections are refreshed in ExecuteOnLoad instead.
            _trackingService.PublishGUIEvent(ApplicationNames.Console, "Shell", "Store", "clicked");
        }
    }
}
