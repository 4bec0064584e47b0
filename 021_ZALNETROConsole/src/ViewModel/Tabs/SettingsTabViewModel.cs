/*
 * Backs a settings tab that shows the program version and build date, the recovery definitions
 * version and date, a language picker and an auto-update switch, and offers commands to check for
 * program or definitions updates. Each command reports the click to the tracking service, checks
 * internet access, and then either sends a popup message through the messenger or reloads
 * configuration and compares definitions versions. CheckDefinitions is shared by tab loading and
 * the recovery check. Loading fills RecoveryVersion, and a later check compares against that
 * value. Language and auto-update choices are written straight to the application and to saved
 * settings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using ZALNETRO.Console.Messages;
using ZALNETRO.Enums;
using ZALNETRO.MVVM.Messages;
using ZALNETRO.MVVM.ViewModel;
using ZALNETRO.UIComponents.Extensions;
using ZALNETRO.Utils;
using ZALNETRO.WcfClient.Contracts;
using ZALNETRO.WcfClient.RecoveryDataServiceReference;
using MvvmDialogs;
using Ninject.Extensions.Logging;
using SettingLinkType = ZALNETRO.WcfClient.RecoveryDataServiceReference.SettingLinkType;
using Version = System.Version;

namespace ZALNETRO.Console.ViewModel.Tabs
{
    /// <summary>
    /// The base class is given SettingLinkType as the key type that GetLink resolves to a link
    /// string.
    /// </summary>
    public sealed class SettingsTabViewModel : TabWithInetCheckBase<SettingLinkType>
    {
        private readonly ConfigurationViewModel _configurationViewModel;
        private readonly ICommonService _commonService;
        private readonly IConsoleUiConfigurationService _configurationService;
        private readonly ITrackingService _trackingService;
        private readonly IDialogService _dialogService;
        /// <summary>
        /// Command fields are created on the first read of their property and reused afterwards, so
        /// a binding always gets the same command instance.
        /// </summary>
        private ICommand _checkSoftwareUpdatesCommand;
        private ICommand _checkRecoveryUpdatesCommand;
        private ICommand _autoInstallUpdatesCommand;
        private ICommand _readAboutCommand;
        private string _recoveryVersion;
        private DateTime? _recoveryUpdateDate;
        private CultureInfo _currentLanguage;
        private bool _isAutoUpdate;
        private bool _isRecoveryUpdateInProgress;

        /// <summary>
        /// The click is tracked before the internet check, so it is recorded even when only the
        /// connect popup is shown.
        /// </summary>
        public ICommand CheckSoftwareUpdatesCommand => _checkSoftwareUpdatesCommand ?? (_checkSoftwareUpdatesCommand
            = new RelayCommand(() =>
                {
                    _trackingService.PublishGUIEvent(ApplicationNames.Console, "Settings", "Check Software Updates", "clicked");
                    if (InternetHelper.IsInternetAvailable())
                    {
                        MessengerInstance.Send(new OpenPopupMessage(OpenPopupMessage.PopupType.CheckAppUpdates));
                    }
                    else
                    {
                        MessengerInstance.Send(new GlobalOpenPopupMessage(GlobalOpenPopupMessage.PopupType.InetConnectPopup));
                    }
                }));

        /// <summary>
        /// The async lambda runs as an async void handler, so every failure has to be caught inside
        /// it. IsRecoveryUpdateInProgress is cleared before the result box so the busy state ends
        /// while the message is shown. The finally block clears it on the other paths as well: no
        /// internet, or an exception.
        /// </summary>
        public ICommand CheckRecoveryUpdatesCommand => _checkRecoveryUpdatesCommand ??
                                                       (_checkRecoveryUpdatesCommand =
                                                           new RelayCommand(async () =>
                                                           {
                                                               try
                                                               {
                                                                   IsRecoveryUpdateInProgress = true;

                                                                   await
                                                                       _trackingService.PublishGUIEventAsync(
                                                                           ApplicationNames.Console, "Settings",
                                                                           "Check Recovery Updates",
                                                                           "clicked");
                                                                   if (InternetHelper.IsInternetAvailable())
                                                                   {
                                                                       // Configuration is reloaded in the current
                                                                       // application language before the definitions are
                                                                       // read, so the read that follows sees the reloaded
                                                                       // data.
                                                                       await _configurationService.LoadConfigurationAsync(((App)Application.Current).Language);
                                                                       // Returns true when the version read after the
                                                                       // reload matches the one shown before the click.
                                                                       var noUpdates = await CheckDefinitions();
                                                                       IsRecoveryUpdateInProgress = false;
                                                                       // Example: "5.1" shown before and "5.1" read after
                                                                       // gives the no-updates box, while "5.2" read after
                                                                       // gives the updated box. If the tab has not loaded
                                                                       // yet, the previous value is null, so any non-null
                                                                       // version counts as updated.
                                                                       if (noUpdates)
                                                                       {
                                                                           await
                                                                               _dialogService
                                                                                   .ShowNotificationBoxAsync(_logger,
                                                                                       ParentTab,
                                                                                       GetLocalizedString(
                                                                                           "UpdatePopupNoUpdates"));
                                                                       }
                                                                       else
                                                                       {
                                                                           await _dialogService
                                                                               .ShowNotificationBoxAsync(
                                                                                   _logger,
                                                                                   ParentTab,
                                                                                   GetLocalizedString(
                                                                                       "SettingsTabRecoveryUpdated"));
                                                                       }
                                                                   }
                                                                   else
                                                                   {
                                                                       MessengerInstance
                                                                           .Send(
                                                                               new GlobalOpenPopupMessage(
                                                                                   GlobalOpenPopupMessage
                                                                                       .PopupType.InetConnectPopup));
                                                                   }
                                                               }
                                                               catch (Exception e)
                                                               {
                                                                   // Any failure from tracking, the reload or the
                                                                   // definitions read ends here. The user sees the
                                                                   // not-updated box instead of an unhandled error.
                                                                   _logger.ErrorException(
                                                                       "Recovery definitions update failed", e);
                                                                   await _dialogService.ShowNotificationBoxAsync(
                                                                       _logger, ParentTab,
                                                                       GetLocalizedString(
                                                                           "SettingsTabRecoveryNotUpdated"));
                                                               }
                                                               finally
                                                               {
                                                                   IsRecoveryUpdateInProgress = false;
                                                               }
                                                           }));

        public ICommand AutoInstallUpdatesCommand
            => _autoInstallUpdatesCommand ?? (_autoInstallUpdatesCommand
                =
                new RelayCommand<bool>(
                    async (boolValue) =>
                    {
                        // The parameter comes from the checkbox state. Checking it asks the
                        // service for the AppUpdate callback, and unchecking it unsubscribes
                        // from app updates. A failed call (e.g. the service is unreachable) is
                        // logged, as it cannot leave this async void handler.
                        try
                        {
                            if (boolValue == true)   // Auto install updates checked
                            {
                                await _commonService.RegisterForCallbackAsync(CallbackType.AppUpdate);
                            }
                            else                    // Unchecked
                            {
                                await _commonService.UnregisterForAppUpdatesAsync();
                            }
                        }
                        catch (Exception e)
                        {
                            _logger.ErrorException("Auto install updates setting failed", e);
                        }
                    }));

        public ICommand ReadAboutCommand => _readAboutCommand ?? (_readAboutCommand = new RelayCommand(() =>
        {
            MessengerInstance.Send(new OpenPopupMessage(OpenPopupMessage.PopupType.About));
        }));

        /// <summary>
        /// Keys are the names shown in the picker and values are the cultures bound to
        /// CurrentLanguage. Only these five cultures can be picked.
        /// </summary>
        public Dictionary<string, CultureInfo> Languages { get; } = new Dictionary<string, CultureInfo>
        {
            { "English", CultureInfo.GetCultureInfo("en-US") },
            { "Français", CultureInfo.GetCultureInfo("fr-FR") },
            { "Русский", CultureInfo.GetCultureInfo("ru-RU") },
            { "Deutsche", CultureInfo.GetCultureInfo("de-DE") },
            { "Español", CultureInfo.GetCultureInfo("es-ES") }
        };

        public CultureInfo CurrentLanguage
        {
            get => _currentLanguage;
            set
            {
                // A null value is ignored, so a cleared selection never pushes null into the
                // application language.
                if (value == null) return;
                // Set returns false for an unchanged value. In that case the application language
                // is not reassigned.
                if (!Set(() => CurrentLanguage, ref _currentLanguage, value)) return;
                ((App)Application.Current).Language = CurrentLanguage;
            }
        }
        public bool IsAutoUpdate
        {
            get => _isAutoUpdate;
            set
            {
                // An unchanged value returns early, so the settings file is not saved again.
                if (!Set(() => IsAutoUpdate, ref _isAutoUpdate, value))
                {
                    return;
                }
                // Turning auto-update on without internet only shows the connect popup. The value
                // still stays on and is saved below.
                if (IsAutoUpdate && !InternetHelper.IsInternetAvailable())
                {
                    MessengerInstance.Send(new GlobalOpenPopupMessage(GlobalOpenPopupMessage.PopupType.InetConnectPopup));
                }

                // Persisting the value here lets the constructor read it back on the next start.
                Properties.Settings.Default.IsAutoUpdate = value;
                Properties.Settings.Default.Save();
            }
        }
        public bool IsRecoveryUpdateInProgress { get => _isRecoveryUpdateInProgress;
            set => Set(() => IsRecoveryUpdateInProgress, ref _isRecoveryUpdateInProgress, value); }
        /// <summary>
        /// SoftVersion and SoftwareUpdateDate are assigned only in the constructor and raise no
        /// change notification.
        /// </summary>
        public Version SoftVersion { get; private set; }
        public string RecoveryVersion
        {
            get => _recoveryVersion;
            set => Set(() => RecoveryVersion, ref _recoveryVersion, value);
        }
        public DateTime SoftwareUpdateDate { get; private set; }
        public DateTime? RecoveryUpdateDate
        {
            get => _recoveryUpdateDate;
            set => Set(() => RecoveryUpdateDate, ref _recoveryUpdateDate, value);
        }
        public LicenseInfoViewModel LicenseInfoViewModel { get; }

        public SettingsTabViewModel(
            ILogger logger, 
            LicenseInfoViewModel licenseInfoViewModel,
            ConfigurationViewModel configurationViewModel,
            ICommonService commonService,
            IConsoleUiConfigurationService configurationService,
            ITrackingService trackingService,
            IDialogService dialogService)
            : base(logger)
        {
            _configurationViewModel = configurationViewModel;
            _trackingService = trackingService;
            _commonService = commonService;
            _configurationService = configurationService;
            _dialogService = dialogService;
            LicenseInfoViewModel = licenseInfoViewModel;
            SoftVersion = AssemblyInfo.Version;
            SoftwareUpdateDate = AssemblyInfo.BuildDate;
            // The backing fields are assigned directly so that the property setters' side effects
            // do not run during construction. Those effects are reassigning the application
            // language, the internet check and saving settings.
            _currentLanguage = ((App) Application.Current).Language;
            _isAutoUpdate = Properties.Settings.Default.IsAutoUpdate;

            // The Application update type is ignored. The Definitions type runs the recovery
            // command exactly as a click would, including the tracking event and the result box.
            MessengerInstance.Register<UpdateAppMessage>(this, m =>
            {
                switch (m.Type)
                {
                    case UpdateAppMessage.UpdateType.Application:
                        break;
                    case UpdateAppMessage.UpdateType.Definitions:
                        CheckRecoveryUpdatesCommand.Execute(null);
                        break;
                    default:
                        break;
                }
            });
        }

        public override int Order => 4;

        protected override string GetLink(SettingLinkType linkType)
        {
            _trackingService.PublishGUIEvent(ApplicationNames.Console, "Settings", linkType.ToString(), "clicked");
            // The first configured link of the requested type is used. A missing link yields an
            // empty string rather than null. The tracking event is sent even when no link is
            // found.
            var link = _configurationViewModel.SettingLinks.FirstOrDefault(l => l.Type == linkType);
            return link == null ? string.Empty : link.Link;
        }

        protected override async Task ExecuteOnLoad()
        {
            // The result is discarded on load. The call only fills the version and date, which
            // gives the baseline for the next comparison.
            await CheckDefinitions();
        }

        public override void OnTabEntered()
        {
            // Entering the tab is tracked under the Shell category, separate from the
            // Settings-category events the commands send.
            _trackingService.PublishGUIEvent(ApplicationNames.Console, "Shell", "Settings", "clicked");
        }

        /// <summary>
        /// The previous version is captured before the property is overwritten. The date is updated
        /// whatever the comparison gives. The comparison is ordinal string equality, so two null
        /// versions also count as no update.
        /// </summary>
        private async Task<bool> CheckDefinitions()
        {
            var result = await _configurationService.GetDefinitionsUpdateDateAsync();
            var previousVersion = RecoveryVersion;
            RecoveryVersion = result.Version;
            RecoveryUpdateDate = result.UpdatedOn;
            return previousVersion == RecoveryVersion;
        }
    }
}
