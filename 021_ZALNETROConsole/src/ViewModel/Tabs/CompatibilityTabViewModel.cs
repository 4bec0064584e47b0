/*
 * Drives the compatibility tab. The view pushes the OS, OS version, model, model number and
 * rooting answer through write-only properties, and each one stores its value and reruns
 * CheckInfo. CheckInfo decides whether enough has been chosen, then picks the model number or the
 * model as the lookup source. It finds the entry for the selected OS version and either fills the
 * shared CompatibilityStateViewModel or resets it and sets a not-compatible caption. The OS list
 * is fetched once from the configuration service on first read. Selecting an OS or model, and
 * entering the tab, publish tracking events.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using ZALNETRO.Console.Messages;
using ZALNETRO.Enums;
using ZALNETRO.MVVM.ViewModel;
using ZALNETRO.Utils;
using ZALNETRO.WcfClient.Contracts;
using ZALNETRO.WcfClient.RecoveryDataServiceReference;
using Ninject.Extensions.Logging;
using Version = ZALNETRO.WcfClient.RecoveryDataServiceReference.Version;

namespace ZALNETRO.Console.ViewModel.Tabs
{
    public sealed class CompatibilityTabViewModel : TabViewModelBase
    {
        private readonly ConfigurationViewModel _configurationViewModel;
        private IConsoleUiConfigurationService _configurationService;
        private readonly ITrackingService _trackingService;

        private ICommand _disclaimerCommand;

        /// <summary>
        /// The command is created on first read and then reused. Running it sends a message asking
        /// for the About popup to open.
        /// </summary>
        public ICommand DisclaimerCommand
        {
            get
            {
                return _disclaimerCommand ??
                       (_disclaimerCommand =
                           new RelayCommand(
                               () => MessengerInstance.Send(new OpenPopupMessage(OpenPopupMessage.PopupType.About))));
            }
        }

        private string _infoSummary;

        public string InfoSummary
        {
            get { return _infoSummary; }
            set { Set(() => InfoSummary, ref _infoSummary, value); }
        }

        private bool _areAdditionalParamsRequired;

        public bool AreAdditionalParamsRequired
        {
            get { return _areAdditionalParamsRequired; }
            set { Set(() => AreAdditionalParamsRequired, ref _areAdditionalParamsRequired, value); }
        }

        /// <summary>
        /// True only after CheckInfo's guard passes, including when the result is not compatible.
        /// The constructor starts it at false.
        /// </summary>
        private bool _isInfoProvided;

        public bool IsInfoProvided
        {
            get { return _isInfoProvided; }
            set { Set(() => IsInfoProvided, ref _isInfoProvided, value); }
        }

        public CompatibilityStateViewModel CompatibilityState { get; set; }

        private List<Os> _oses;

        /// <summary>
        /// The list is cached after the first successful read. That first read blocks the calling
        /// thread until the asynchronous service call completes.
        /// </summary>
        public List<Os> Oses
        {
            get
            {
                if (_oses != null)
                {
                    return _oses;
                }

                var osList = TaskHelper.RunTaskSynchronously(() => _configurationService.GetCompatibleOsesAsync());
                _oses = osList.ToList();
                return _oses;
            }
        }

        private Version _selectedOsVersion;

        /// <summary>
        /// Write-only with no change notification; every assignment, including null, reruns
        /// CheckInfo.
        /// </summary>
        public Version SelectedOsVersion
        {
            set
            {
                _selectedOsVersion = value;
                CheckInfo();
            }
        }

        private Os _selectedOs;

        public Os SelectedOs
        {
            set
            {
                _selectedOs = value;
                // A tracking event is published on every assignment, including a null that clears
                // the choice.
                _trackingService.PublishGUIEvent(ApplicationNames.Console, "Compatibility", "Selected OS", "selected");
                CheckInfo();
            }
        }

        private Model _selectedModel;

        public Model SelectedModel
        {
            set
            {
                _selectedModel = value;
                _trackingService.PublishGUIEvent(ApplicationNames.Console, "Compatibility", "Selected Model", "selected");
                CheckInfo();
            }
        }

        private ModelNumber _selectedModelNumber;

        public ModelNumber SelectedModelNumber
        {
            set
            {
                _selectedModelNumber = value;
                CheckInfo();
            }
        }

        /// <summary>
        /// Maps a localized caption to the rooted flag. The two captions must differ, because the
        /// collection initializer calls Add, which throws on a duplicate key.
        /// </summary>
        public Dictionary<string, bool> RootingOptions { get; }


        private bool? _isSelectedRooted;

        /// <summary>
        /// Null means no answer has been given yet. This matters only when the selected OS has
        /// RequiresRoot set.
        /// </summary>
        public bool? IsSelectedRooted
        {
            set
            {
                _isSelectedRooted = value;
                CheckInfo();
            }
        }

        public CompatibilityTabViewModel(ILogger logger, CompatibilityStateViewModel compatibilityStateViewModel, ConfigurationViewModel configurationViewModel, ITrackingService trackingService,
            IConsoleUiConfigurationService consoleUiConfigurationService)
            : base(logger)
        {
            _configurationViewModel = configurationViewModel;
            _trackingService = trackingService;
            CompatibilityState = compatibilityStateViewModel;
            _configurationService = consoleUiConfigurationService;
            RootingOptions = new Dictionary<string, bool>
                             {
                                 { GetLocalizedString("CompatibilityTabIsNotRooted"), false },
                                 { GetLocalizedString("CompatibilityTabIsRooted"), true }
                             };
            IsInfoProvided = false;
        }

        public override int Order => 5;

        /// <summary>
        /// Publishes a tracking event each time the tab is entered.
        /// </summary>
        public override void OnTabEntered()
        {
            _trackingService.PublishGUIEvent(ApplicationNames.Console, "Shell", "Compatibility", "clicked");
        }

        /// <summary>
        /// For example, choosing a model that has model numbers but no number leaves IsInfoProvided
        /// false, and the state view model keeps whatever it showed last.
        /// </summary>
        private void CheckInfo()
        {
            // Missing OS, version or model, a model with numbers but none chosen, or a
            // root-requiring OS without a rooting answer all leave the result hidden.
            if (_selectedOsVersion == null
                || _selectedModel == null
                || (_selectedModel.HasModelNumbers && _selectedModelNumber == null)
                || _selectedOs == null
                || (_selectedOs.RequiresRoot && !_isSelectedRooted.HasValue))
            {
                IsInfoProvided = false;
                return;
            }

            CompatibleItem compatibleItem;
            // When a model has numbers, compatibility is read from the chosen number's own
            // CompatibilityItems map instead of the model's.
            if (_selectedModel.HasModelNumbers)
            {
                compatibleItem = _selectedModelNumber;
            }
            else
            {
                compatibleItem = _selectedModel;
            }

            // Set before the lookup so the result area shows for incompatible outcomes too.
            IsInfoProvided = true;

            CompatibilityItem compatibilityItem;
            // When the version id is missing, TryGetValue leaves compatibilityItem null, which
            // sends control to the not-compatible branch below.
            compatibleItem.CompatibilityItems.TryGetValue(_selectedOsVersion.Id, out compatibilityItem);

            // The rooting Value is safe because the guard already required an answer when root
            // is needed.
            if ((_selectedOs.RequiresRoot && !_isSelectedRooted.Value) ||
                (compatibilityItem == null) || compatibilityItem.IsIncompatible)
            {
                // For example, if the OS requires root and the answer was false, the flags are
                // cleared. The caption then becomes the OS title and the version title joined by a
                // space.
                CompatibilityState.Reset();
                CompatibilityState.NotCompatibleText = _selectedOs.Title + " " + _selectedOsVersion.Title;
            }
            else
            {
                // The key is known to be present here because the lookup above returned a non-null
                // item. The caption is cleared after the item is set.
                CompatibilityState.CompatibilityItem = compatibleItem.CompatibilityItems[_selectedOsVersion.Id];

                CompatibilityState.NotCompatibleText = null;
            }
        }
    }
}
