/*
 * Backs a settings popup step inside a parent tab, with commands and bound properties for update
 * checking, interface language, incremental backups and licence activation. Most user actions do
 * one of three things: store a flag through the injected software settings object and save it,
 * switch the parent tab to another named popup step, or open a dialog through the dialog service.
 * The language setter does the most: after a modal restart confirmation, it writes the chosen
 * culture to the per-user registry settings, reports the change to analytics and restarts the
 * application. OnStepEntered refreshes the per-visit state each time the step is shown, reading
 * the last incremental backup date from the device manager.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using ZALNETRO.DeviceRecovery.ViewModel.Tabs;
using GalaSoft.MvvmLight.CommandWpf;
using ZALNETRO.AppleDevice.Device;
using ZALNETRO.Enums;
using ZALNETRO.Infrastructure.Settings;
using ZALNETRO.Infrastructure.Settings.Base;
using ZALNETRO.Infrastructure.Settings.EnigmaRecovery;
using ZALNETRO.MVVM.Messages;
using ZALNETRO.MVVM.ViewModel;
using ZALNETRO.Tracking;
using ZALNETRO.UIComponents.Extensions;
using ZALNETRO.Updater;
using ZALNETRO.Updater.Models;
using ZALNETRO.Utils;
using ZALNETRO.XMLConfigurator;
using CommonServiceLocator;
using Ninject.Extensions.Logging;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups.Settings
{
    public sealed class SettingsPopupViewModel : TabStepViewModelBase
    {
        private readonly ConfigurationViewModel _configurationViewModel;
        private readonly IConfigurationProvider _configurationProvider;
        private readonly IUpdateService _updateService;
        private readonly IMixPanelAnalyticsApi _mixPanelAnalyticsApi;
        private readonly MvvmDialogs.IDialogService _dialogService;
        private readonly ISoftwareSettings<EnigmaRecoverySettings> _enigmaRecoverySoftwareSettings;
        private readonly IRegistrySettings<EnigmaRecoveryRegistrySettings> _userRegistrySettings;
        private readonly IAppleDeviceManager _appleDeviceManager;

        /// <summary>
        /// Command fields start null and are filled on first access to their property, so each
        /// property hands the same command instance to every binding.
        /// </summary>
        private ICommand _checkSoftwareUpdatesCommand;
        private ICommand _autoInstallUpdatesCommand;
        private ICommand _showIncrementalBackupsInformationCommand;

        /// <summary>
        /// Backing fields for the bound properties below; they change only through Set, so views
        /// get change notifications.
        /// </summary>
        private DateTime? _recoveryUpdateDate;
        private string _lastIncrementalBackupDate;
        private bool _isIncrementalBackupActivated;
        private CultureInfo _currentLanguage;
        private bool _isCheckUpdate;
        private bool _isSoftwareUpdateInProgress;
        private bool _isSoftwareUpdateNotAvailable;

        private ICommand _openAboutSoftwareUrlCommand;
        private ICommand _openActivationDialogCommand;
        private ICommand _deleteIncrementalCommand;

        public ICommand ShowIncrementalBackupsInformationCommand
        {
            get
            {
                // Opens the explanation dialog asynchronously with this view model as owner; the
                // variable name aside, the dialog shown is the incremental backup one.
                return _showIncrementalBackupsInformationCommand ?? (_showIncrementalBackupsInformationCommand = new RelayCommand(
                    async () =>
                    {
                        var privacyPolicyViewModel =
                            new WhatsIsIncrementalBackupViewModel(_logger);

                        await _dialogService.ShowDialogAsync(this, privacyPolicyViewModel);
                    }));
            }
        }

        public ICommand DeleteIncrementalBackupsCommand
        {
            get
            {
                // Does not delete anything itself: it moves the parent tab to the removal
                // confirmation step, which does the work.
                return _deleteIncrementalCommand ?? (_deleteIncrementalCommand = new RelayCommand(
                    () =>
                    {
                        ParentTab.GoToStepByName("RemoveIncrementalBackupsPopup");
                    }));
            }
        }

        public ICommand OpenActivationDialogCommand
        {
            get
            {
                return _openActivationDialogCommand ?? (_openActivationDialogCommand = new RelayCommand(
                    () =>
                    {
                        // Trial users are sent to activation. Licensed users go to the upgrade
                        // step only when CanUpgrade is true; otherwise the command does nothing.
                        if (LicenseInfoViewModel.IsTrialMode)
                        {
                            ParentTab.GoToStepByName("ActivationPopup");
                        }
                        else
                        {
                            if (LicenseInfoViewModel.CanUpgrade)
                            {
                                ParentTab.GoToStepByName("UpgradePopup");
                            }
                        }
                    }));
            }
        }

        public ICommand CheckSoftwareUpdatesCommand
        {
            get
            {
                return _checkSoftwareUpdatesCommand ?? (_checkSoftwareUpdatesCommand = new RelayCommand(
                    async () =>
                    {
                        try
                        {
                            // The flag is raised first and cleared in the finally block, so the
                            // view's busy state covers the delay, the analytics call and the
                            // update lookup, and is reset even when one of them throws.
                            IsSoftwareUpdateInProgress = true;

                            // Holds the in-progress state for at least one second before any
                            // result is shown.
                            await Task.Delay(1000);
                            await _mixPanelAnalyticsApi
                                .PublishGUIControlEvent(ApplicationNames.IosRecovery, "Settings", "Check Software Updates", "clicked");

                            // Without a connection no update request is made; a global message
                            // asks the shell to open the no-connection popup instead.
                            if (InternetHelper.IsInternetAvailable())
                            {
                                var jsonVersionInfo = await _updateService.CheckForUpdatedVersionAsync();

                                // Enters this branch only when a version was returned and the
                                // running assembly is neither the same as it nor newer, i.e. the
                                // server version is ahead. A null result, or a server version
                                // equal to or below the current one, falls through to the
                                // no-update dialog.
                                if (jsonVersionInfo != null &&
                                    !((AssemblyInfo.IsCurrentAssemblySameThan(new Version(jsonVersionInfo.Version)) ||
                                      AssemblyInfo.IsCurrentAssemblyNewerThan(new Version(jsonVersionInfo.Version)))))
                                {
                                    var recoveryVersionInfo = new VersionInfo(jsonVersionInfo.Version, jsonVersionInfo.DownloadLink);

                                    // Compares against the version as parsed by VersionInfo. If
                                    // that comparison does not report the assembly as older, the
                                    // inline not-available flag is set and no dialog is shown.
                                    if (AssemblyInfo.IsCurrentAssemblyOlderThan(recoveryVersionInfo.Version))
                                    {
                                        ParentTab.GoToStepByName("UpdatePopup");
                                    }
                                    else
                                    {
                                        IsSoftwareUpdateNotAvailable = true;
                                    }
                                }
                                else
                                {
                                    // The no-update dialog is owned by the shell view model,
                                    // resolved from the service locator, not by this popup.
                                    var shellViewModel = ServiceLocator.Current.GetInstance<ShellViewModel>();
                                    var noUpdateAvailablePopupViewModel = ServiceLocator.Current.GetInstance<NoUpdateAvailablePopupViewModel>();

                                    await _dialogService.ShowDialogAsync(shellViewModel, noUpdateAvailablePopupViewModel);
                                }
                            }
                            else
                            {
                                MessengerInstance.Send(new GlobalOpenPopupMessage(GlobalOpenPopupMessage.PopupType.NoConnectionErrorPopup));
                            }
                        }
                        catch (Exception)
                        {
                            // ignored
                        }
                        finally
                        {
                            IsSoftwareUpdateInProgress = false;
                        }
                    }));
            }
        }

        public ICommand AutoInstallUpdatesCommand
        {
            get
            {
                // Writes the same persisted CheckUpdate flag that IsCheckUpdate wraps, but
                // directly, without going through that property or raising its change
                // notification.
                return _autoInstallUpdatesCommand ?? (_autoInstallUpdatesCommand = new RelayCommand<bool>(
                    boolValue =>
                    {
                        _enigmaRecoverySoftwareSettings.Settings.CheckUpdate = boolValue;
                        _enigmaRecoverySoftwareSettings.Save();
                    }));
            }
        }

        /// <summary>
        /// Native languages currently supported
        /// </summary>
        public Dictionary<string, CultureInfo> Languages
        {
            get
            {
                // A new dictionary is built on every access. When the ProductName app setting
                // matches that one value, only French and German are offered, with display names
                // as written; otherwise six languages are offered, with display names upper-cased
                // invariantly, e.g. "ESPAÑOL".
                return ConfigurationManager.AppSettings["ProductName"] == "Avanquest"
                    ? new Dictionary<string, CultureInfo>
                    {
                        {
                            "Français",
                            CultureInfo.GetCultureInfo("fr-FR")
                        },
                        {
                            "Deutsch",
                            CultureInfo.GetCultureInfo("de-DE")
                        }
                    }
                    : new Dictionary<string, CultureInfo>
                    {
                        {
                            "Deutsch".ToUpperInvariant(),
                            CultureInfo.GetCultureInfo("de-DE")
                        },
                        {
                            "English".ToUpperInvariant(),
                            CultureInfo.GetCultureInfo("en-US")
                        },
                        {
                            "Español".ToUpperInvariant(),
                            CultureInfo.GetCultureInfo("es-ES")
                        },
                        {
                            "Français".ToUpperInvariant(),
                            CultureInfo.GetCultureInfo("fr-FR")
                        },
                        {
                            "Italiano".ToUpperInvariant(),
                            CultureInfo.GetCultureInfo("it-IT")
                        },
                        {
                            "Русский".ToUpperInvariant(),
                            CultureInfo.GetCultureInfo("ru-RU")
                        }
                    };
            }
        }

        public CultureInfo CurrentLanguage
        {
            get
            {
                if (_currentLanguage == null)
                {
                    return null;
                }

                // Matching is by two-letter ISO code, not full culture name, so a stored de-AT
                // culture resolves to the de-DE entry. A code with no entry, such as pt, falls
                // back to French for the product with the short list and to English otherwise.
                if (Languages.Any(x => (x.Value.TwoLetterISOLanguageName == _currentLanguage.TwoLetterISOLanguageName)))
                {
                    return Languages.First(x => (x.Value.TwoLetterISOLanguageName == _currentLanguage.TwoLetterISOLanguageName)).Value;
                }

                if (ConfigurationManager.AppSettings["ProductName"] == "Avanquest")
                {
                    return Languages.First(x => (x.Value.TwoLetterISOLanguageName == "fr")).Value;
                }

                return Languages.First(x => (x.Value.TwoLetterISOLanguageName == "en")).Value;
            }
            set
            {
                // A null selection from the view is ignored, and picking the current culture again
                // returns before any dialog is shown.
                if (value == null)
                {
                    return;
                }

                var oldLanguage = _currentLanguage;
                if (oldLanguage.Name == value.Name)
                {
                    return;
                }

                var shellViewModel = ServiceLocator.Current.GetInstance<ShellViewModel>();
                var restartSoftwareConfirmationPopupViewModel = new RestartSoftwareConfirmationPopupViewModel(_logger);

                // Modal: returns when the user answers the restart confirmation; a cancelled or
                // closed dialog leaves the language unchanged. (Waiting on ShowDialogAsync here
                // would block the UI thread the dialog needs.)
                var result = _dialogService.ShowDialog(shellViewModel, restartSoftwareConfirmationPopupViewModel);

                if (result.HasValue && result.Value)
                {
                    // Set returns false when the field already holds this value; in that case
                    // nothing is saved and no restart happens.
                    if (!Set(() => CurrentLanguage, ref _currentLanguage, value))
                    {
                        return;
                    }
                    // The registry value is written before shutdown, under the key name held in
                    // the registry settings.
                    SaveSelectedLanguage(value.Name);
                    // The analytics event receives the thread's current culture plus the old and
                    // new language names, all in English form.
                    _mixPanelAnalyticsApi.PublishLanguageChangeEvent(Thread.CurrentThread.CurrentCulture.EnglishName, oldLanguage.EnglishName,
                        _currentLanguage.EnglishName);
                    // Shuts this instance down and relaunches the executable in the new language once
                    // it has exited: until then it holds the single-instance mutex the new one checks.
                    var arguments = $"--lang {value.Name} --dev {((App)Application.Current).DeviceType}";
                    // The restart arguments carry the new culture name and the App's current
                    // device type.
                    Application.Current.Exit += (s, e) => Process.Start(Application.ResourceAssembly.Location, arguments);
                    Application.Current.Shutdown();
                }
            }
        }

        public bool IsCheckUpdate
        {
            get
            {
                return _isCheckUpdate;
            }
            set
            {
                // Nothing else happens when the value is unchanged. When it is switched on while
                // offline, the no-connection popup is shown but the new value is still saved.
                if (!Set(() => IsCheckUpdate, ref _isCheckUpdate, value))
                {
                    return;
                }

                if (IsCheckUpdate && !InternetHelper.IsInternetAvailable())
                {
                    MessengerInstance.Send(new GlobalOpenPopupMessage(GlobalOpenPopupMessage.PopupType.NoConnectionErrorPopup));
                }

                _enigmaRecoverySoftwareSettings.Settings.CheckUpdate = value;
                _enigmaRecoverySoftwareSettings.Save();
            }
        }

        /// <summary>
        /// If true, the software try to check for a new version but no one is available
        /// </summary>
        public bool IsSoftwareUpdateNotAvailable
        {
            get { return _isSoftwareUpdateNotAvailable; }
            set { Set(() => IsSoftwareUpdateNotAvailable, ref _isSoftwareUpdateNotAvailable, value); }
        }

        /// <summary>
        /// True when software update is in progress
        /// </summary>
        public bool IsSoftwareUpdateInProgress
        {
            get { return _isSoftwareUpdateInProgress; }
            set { Set(() => IsSoftwareUpdateInProgress, ref _isSoftwareUpdateInProgress, value); }
        }

        /// <summary>
        /// Software version
        /// </summary>
        public Version SoftVersion { get; private set; }

        /// <summary>
        /// Software update date
        /// </summary>
        public DateTime SoftwareUpdateDate { get; private set; }

        /// <summary>
        /// Bound properties with change notification, set only from outside this class.
        /// </summary>
        public DateTime? RecoveryUpdateDate
        {
            get { return _recoveryUpdateDate; }
            set { Set(() => RecoveryUpdateDate, ref _recoveryUpdateDate, value); }
        }

        /// <summary>
        /// Licence state read by the activation command and by OnStepEntered to gate incremental
        /// backup features.
        /// </summary>
        public ILicenseInfoViewModel LicenseInfoViewModel { get; }

        public string LastIncrementalBackupDate
        {
            get { return _lastIncrementalBackupDate; }
            set
            {
                Set(() => LastIncrementalBackupDate, ref _lastIncrementalBackupDate, value);
            }
        }

        public bool IsIncrementalBackupActivated
        {
            get
            {
                return _isIncrementalBackupActivated;
            }
            set
            {
                // DoSaveIncrementalBackupNewSettings runs even when Set finds no change; it
                // compares against the stored setting itself and saves only on a real difference.
                Set(() => IsIncrementalBackupActivated, ref _isIncrementalBackupActivated, value);
                DoSaveIncrementalBackupNewSettings(value);
            }
        }

        public SettingsPopupViewModel(ILogger logger, ILicenseInfoViewModel licenseInfoViewModel, ConfigurationViewModel configurationViewModel, IConfigurationProvider configurationProvider, IMixPanelAnalyticsApi mixPanelAnalyticsApi, MvvmDialogs.IDialogService dialogService, IUpdateService updateService, ISoftwareSettings<EnigmaRecoverySettings> enigmaRecoverySoftwareSettings, IAppleDeviceManager appleDeviceManager, IRegistrySettings<EnigmaRecoveryRegistrySettings> userRegistrySettings) : base(logger)
        {
            _configurationViewModel = configurationViewModel;
            _mixPanelAnalyticsApi = mixPanelAnalyticsApi;
            _configurationProvider = configurationProvider;
            _dialogService = dialogService;
            LicenseInfoViewModel = licenseInfoViewModel;
            _updateService = updateService;
            _enigmaRecoverySoftwareSettings = enigmaRecoverySoftwareSettings;
            _appleDeviceManager = appleDeviceManager;
            _userRegistrySettings = userRegistrySettings;

            SoftVersion = AssemblyInfo.Version;
            SoftwareUpdateDate = AssemblyInfo.BuildDate;
            // The fields are assigned directly so the property setters' side effects (restart
            // prompt, connectivity popup, saving) do not run during construction.
            _currentLanguage = ((App) Application.Current).Language;

            _isCheckUpdate = _enigmaRecoverySoftwareSettings.Settings.CheckUpdate;
        }

        public override async void OnStepEntered(object state)
        {
            // Clears the inline "no update available" notice left from an earlier visit.
            IsSoftwareUpdateNotAvailable = false;

            // In trial mode this assigns false, which through the setter also writes false to the
            // saved settings if they held true.
            IsIncrementalBackupActivated = !LicenseInfoViewModel.IsTrialMode && _enigmaRecoverySoftwareSettings.Settings.IsIncrementalBackupActivated;

            if (!LicenseInfoViewModel.IsTrialMode)
            {
                // Only licensed users trigger the device lookup, so in trial mode the displayed
                // date keeps whatever value it already had.
                var lastIncrementalBackupDate = await _appleDeviceManager.GetLastAvailableIncrementalBackupDate();

                // DateTime.MinValue is taken to mean no backup exists; the method returns and
                // leaves the previous text in place.
                if (lastIncrementalBackupDate == DateTime.MinValue)
                {
                    return;
                }

                var culture = Thread.CurrentThread.CurrentCulture;

                var datePattern = culture.DateTimeFormat.ShortDatePattern;
                var timePattern = culture.DateTimeFormat.ShortTimePattern;

                // Joins the culture's short date and short time patterns with a space; for en-US
                // that is "M/d/yyyy h:mm tt".
                LastIncrementalBackupDate = lastIncrementalBackupDate.ToString(datePattern + " " + timePattern);
            }
        }

        private void DoSaveIncrementalBackupNewSettings(bool isActivated)
        {
            if (_enigmaRecoverySoftwareSettings.Settings.IsIncrementalBackupActivated == isActivated)
            {
                return;
            }

            _enigmaRecoverySoftwareSettings.Settings.IsIncrementalBackupActivated = isActivated;
            _enigmaRecoverySoftwareSettings.Save();
        }

        private void SaveSelectedLanguage(string languageName)
        {
            // Creates the value under HKEY_CURRENT_USER if it is missing and overwrites it
            // otherwise.
            _userRegistrySettings.CreateOrUpdateHKCU(_userRegistrySettings.Settings.SoftwareSelectedLanguageKeyName, languageName);
        }

        /// <summary>
        /// Order and StepName identify this step to its parent tab; the other steps used here are
        /// reached by their names through GoToStepByName.
        /// </summary>
        public override int Order => 1;

        public override string StepName => "SettingsPopup";
    }
}
