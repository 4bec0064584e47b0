/*
 * Runs the installer's first step. The user picks a UI language, can change the install folder,
 * can open the license document and starts installation, which checks the internet connection and
 * device-support dependencies before moving the parent tab to step 2. OnStepEntered runs when the
 * step opens: unless an update is requested, it sets a default install path, marks the
 * installation as waiting, resolves registry settings from the project name and, for "Recovery",
 * restores or derives the UI language and stores later language changes under HKCU. The start
 * command's body and its can-execute predicate share _isInstallationBtnPressed, which stops the
 * command from running twice at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using ZALNETRO.Infrastructure.Exceptions;
using ZALNETRO.Infrastructure.Settings.EnigmaEraser;
using ZALNETRO.Infrastructure.Settings.EnigmaRecovery;
using ZALNETRO.Infrastructure.Settings;
using ZALNETRO.Tracking;
using ZALNETRO.UIComponents.Controls;
using ZALNETRO.Utils;
using ZALNETRO.Utils.iTunes;
using MvvmDialogs;
using Ninject.Extensions.Logging;
using ZALNETRO.DeviceRecovery.ViewModel.Tabs;
using ZALNETRO.ER01Installer.Utils.Interfaces;
using ZALNETRO.UIComponents;
using ZALNETRO.UIComponents.Extensions;
using Microsoft.Win32;
using System.Windows.Forms;
using Application = System.Windows.Application;

namespace QuateZo.ViewModel.InstallerUserJourney
{
    /// <summary>
    /// This step is for welcoming user and also want him to accept terms and conditions of the software.
    /// </summary>
    public sealed class Step1ViewModel : TabStepViewModelBase
    {
        #region Fields
        
        /// <summary>
        /// Injected services: the analytics API publishes install events, the dialog service shows
        /// notification boxes, and the installation utilities supply the default software folder
        /// name.
        /// </summary>
        private readonly IMixPanelAnalyticsApi _mixpanelAnalyticsApi;
        private readonly IDialogService _dialogService;
        private readonly IInstallationUtils _installationUtils;

        /// <summary>
        /// Starts as true, so the start command is enabled as soon as the step shows; the start
        /// command's can-execute predicate reads this value.
        /// </summary>
        private bool _isAgreementObjChecked = true;

        private ICommand _startInstallationCommand;
        private ICommand _openTermsConditionsCommand;
        private ICommand _browseInstallationFolderCommand;

        private CultureInfo _currentLanguage;
        /// <summary>
        /// Re-entry guard for the start command. The constructor sets it to false, so the true
        /// initializer never takes effect.
        /// </summary>
        private bool _isInstallationBtnPressed = true;
        #endregion


        #region Constructor

        public Step1ViewModel(ILogger logger, IMixPanelAnalyticsApi mixpanelAnalyticsApi, IDialogService dialogService, IInstallationUtils installationUtils)
            : base(logger)
        {
            _mixpanelAnalyticsApi = mixpanelAnalyticsApi;
            _dialogService = dialogService;
            _installationUtils = installationUtils;
            // Clears the guard so the first click on the start button can run.
            _isInstallationBtnPressed = false;
        }
        #endregion

        /// <summary>
        /// Hard cast, so this throws InvalidCastException if ParentTab is set to anything other
        /// than a TabViewModel.
        /// </summary>
        public TabViewModel ParentTabViewModel => (TabViewModel) ParentTab;

        #region Properties

        public bool IsAgreementObjChecked
        {
            get { return _isAgreementObjChecked; }
            set { Set(() => IsAgreementObjChecked, ref _isAgreementObjChecked, value); }
        }

        /// <summary>
        /// Supported languages are Russian, German, French, Italian, Spanish, and English
        /// </summary>
        public Dictionary<string, CultureInfo> Languages
        {
            get
            {
                // A new dictionary is built on every read. Keys are the native display names and
                // values are the specific cultures that CurrentLanguage maps onto.
                return new Dictionary<string, CultureInfo>
                {
                    {"Deutsch", CultureInfo.GetCultureInfo("de-DE")},
                    {"English", CultureInfo.GetCultureInfo("en-US")},
                    {"Español", CultureInfo.GetCultureInfo("es-ES")},
                    {"Français", CultureInfo.GetCultureInfo("fr-FR")},
                    {"Italiano", CultureInfo.GetCultureInfo("it-IT")},
                    {"Русский", CultureInfo.GetCultureInfo("ru-RU")},
                };
            }
        }

        public string WelcomeScreenDynamicImage
        {
            get
            {
                // Looks for the background image in an Images folder beside the executing assembly
                // and returns null rather than a path when the file is absent.
                var filePathToImage = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Images", "install-page-bg.png");

                if (File.Exists(filePathToImage))
                {
                    return filePathToImage;
                }

                return null;
            }
        }

        public CultureInfo CurrentLanguage
        {
            get
            {
                // Nothing is reported until OnStepEntered or the setter has stored a culture.
                if (_currentLanguage == null)
                {
                    return null;
                }

                // Maps the stored culture onto a dictionary entry by two-letter code. For example,
                // a stored en-GB matches "en" and returns the en-US instance, while pt-BR matches
                // nothing and falls back to en-US.
                return
                    Languages.Any(x => x.Value.TwoLetterISOLanguageName == _currentLanguage.TwoLetterISOLanguageName)
                        ? Languages.First(x => x.Value.TwoLetterISOLanguageName == _currentLanguage.TwoLetterISOLanguageName).Value
                        : Languages.First(x => x.Value.TwoLetterISOLanguageName == "en").Value;
            }
            set
            {
                // A null from the binding is ignored, so the current culture stays in place.
                if (value == null)
                {
                    return;
                }

                // Compares full culture names, so picking the same culture again skips both the
                // change notification and the application language update.
                if (_currentLanguage != null && _currentLanguage.Name == value.Name)
                {
                    return;
                }

                Set(() => CurrentLanguage, ref _currentLanguage, value);

                // Pushes the new culture to the running application after the backing field is
                // updated.
                var app = (Application.Current as App);
                app.Language = value;
            }
        }

        public ICommand OpenTermsConditionsCommand
        {
            get
            {
                // The command is created lazily on first access and cached in its field.
                return _openTermsConditionsCommand ??
                       (_openTermsConditionsCommand = new RelayCommand(() =>
                       {
                           try
                           {
                               // The license folder sits under the application base directory. If
                               // it is missing, the command does nothing and logs nothing.
                               var filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Resources\Licences");

                               if (!Directory.Exists(filePath))
                                   return;

                               try
                               {
                                   // English is the default when no language has been set yet.
                                   var currentCulture = CurrentLanguage ?? new CultureInfo("en-US");
                                   // The file name is built from the lowercased two-letter code,
                                   // so de-DE becomes ".de.docx".
                                   var filePathToLicense = Path.Combine(filePath, $"EULA-April-2020.{currentCulture.TwoLetterISOLanguageName.ToLower()}.docx");

                                   if (!File.Exists(filePathToLicense))
                                   {
                                       _logger.Info($"License file for culture {currentCulture.TwoLetterISOLanguageName.ToLower()} does not exist");

                                       _logger.Info("Take English one instead...");

                                       // The English file is substituted without checking that it
                                       // exists; a failure to open it is caught and logged below.
                                       filePathToLicense = Path.Combine(filePath, "EULA-April-2020.en.docx");
                                   }

                                   _logger.Info($"Opening license {filePathToLicense}");

                                   // Passing a document path relies on the shell opening the .docx
                                   // with its associated application.
                                   Process.Start(filePathToLicense);
                               }
                               catch (Exception ex)
                               {
                                   // A failure to open is only logged, so the user sees no
                                   // message.
                                   _logger.Info("Opening license file failed");
                                   _logger.ErrorException(ex.Message, ex);
                               }
                           }
                           catch
                           {
                           }
                       }));
            }
        }

        public ICommand StartInstallationCommand
        {
            get
            {
                return _startInstallationCommand ?? (_startInstallationCommand = new RelayCommand(async () =>
                {
                    // The field is checked inside the body as well as in the can-execute
                    // predicate, because the predicate is not re-queried between quick clicks.
                    if (_isInstallationBtnPressed)
                    {
                        // Quick exit to not execute installing process twice since it is a non-blocking 
                        // that can be executed multiple times without waiting for first one to end and 
                        // IsExecuting property is bound to whole installer UI.
                        return;
                    }

                    // Set before the first await, so any click that arrives while the checks are
                    // awaiting returns at the guard above.
                    _isInstallationBtnPressed = true;

                    bool haveToInstallITunesDependencies = false;

                    try
                    {
                        // With no connection detected, the user is shown a dialog and the guard is
                        // cleared so the button can be tried again.
                        if (!InternetHelper.IsInternetAvailable())
                        {
                            await this._dialogService.ShowInstallerNotificationBoxAsync(this._logger, this,
                                "Cannot proceed with installation process, we are unable to detect an internet connect on your computer.", true);

                            _isInstallationBtnPressed = false;
                            return;
                        }
                    }
                    catch (NoInternetException)
                    {
                        // This path only logs and shows no dialog, unlike the
                        // unavailable-connection branch above.
                        _logger.Error("Could not install the software because of NoInternet fault.");
                        _isInstallationBtnPressed = false;
                        return;
                    }
                    

                    try
                    {
                        // The version string is compared with the literal "Not installed". Any
                        // other value skips the dependency checks, leaving the flag false.
                        var iTunesVersion = await ITunesUtils.QueryInstalledItunesVersionAsync();

                        if (iTunesVersion == "Not installed")
                        {
                            var executedCheckIfAppleMobileDeviceServiceIsRunning =
                                await ITunesUtils.CheckIfAppleMobileDeviceServiceIsRunningAsync();

                            var check1 = executedCheckIfAppleMobileDeviceServiceIsRunning;

                            var check2 = false;

                            // The registry lookup runs only when the service check fails. It reads
                            // the MobileDeviceDLL path under HKLM and checks whether that file
                            // exists.
                            if (!check1)
                            {
                                var registryKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Apple Inc.\Apple Mobile Device Support\Shared", false);
                                if (registryKey != null)
                                {
                                    var valueObj = registryKey.GetValue("MobileDeviceDLL");
                                    if (valueObj != null)
                                        check2 = File.Exists(valueObj.ToString());
                                }
                            }
                            else
                            {
                                check2 = true;
                            }

                            // Dependencies are required only when both checks fail. For example,
                            // if the service is not running and the registry key is missing,
                            // check2 stays false and the flag becomes true.
                            haveToInstallITunesDependencies = !check1 && !check2;
                        }

                        // The event receives the inverse of the flag, so true means the
                        // dependencies are already present. The flag is not used anywhere else
                        // here.
                        await _mixpanelAnalyticsApi.PublishInstallStartBtnClickedEvent(!haveToInstallITunesDependencies);

                        // Moves the parent tab to step 2 only after the analytics call completes.
                        // Any exception from the checks, the event or the navigation is swallowed
                        // by the empty catch.
                        ParentTab.GoToStepByOrder(2);
                    }
                    catch { }
                    finally
                    {
                        // Always clears the guard, including after a swallowed error, so the
                        // button becomes usable again.
                        _isInstallationBtnPressed = false;
                    }
                }, () => IsAgreementObjChecked && !_isInstallationBtnPressed));
            }
        }

        /// <summary>
        /// The public name says backups, but the command opens the installation-folder browser.
        /// </summary>
        public ICommand BrowseBackupsCommand
        {
            get { return _browseInstallationFolderCommand ?? (_browseInstallationFolderCommand = new RelayCommand(ExecuteBrowseInstallationFolderCommand)); }
        }
        

        #endregion

        #region Method

        /// <summary>
        /// async void, so exceptions from the awaited event publish are not caught here. The dialog
        /// opens at Program Files and hides the new-folder button.
        /// </summary>
        private async void ExecuteBrowseInstallationFolderCommand()
        {
            var fullPathToAppData = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);

            var folderBrowserDialog = new FolderBrowserDialog()
            {
                Description = (string) Application.Current.FindResource("InstallationFolderBrowserDialogTitle"),
                SelectedPath = fullPathToAppData,
                ShowNewFolderButton = false
            };

            // Cancelling the dialog leaves the install path unchanged and publishes no event.
            if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Returns early when the chosen folder equals the stored path, so no event is
                // published.
                if (ParentTabViewModel.InstallationInfo.InstallationPath == folderBrowserDialog.SelectedPath)
                    return;

                // Appends the default software name to the chosen folder, so picking D:\Apps
                // stores D:\Apps\ followed by SoftwareDefaultName.
                ParentTabViewModel.InstallationInfo.InstallationPath =
                    Path.Combine(folderBrowserDialog.SelectedPath, _installationUtils.SoftwareDefaultName);

                await _mixpanelAnalyticsApi.PublishInstallLocationChangedEvent();
            }
        }
        #endregion

        #region Overrides

        public override async void OnStepEntered(object state)
        {
            // On an update, everything below is skipped, including the default path, the step
            // state and the language setup.
            if (Properties.Settings.Default.IsUpdateRequested)
            {
                // App Version selection on first screen is not needed.
                return;
            }

            // Resets the path on every entry into this step, which discards a folder chosen
            // earlier with the browse command.
            var fullPathToAppData = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            ParentTabViewModel.InstallationInfo.InstallationPath = Path.Combine(fullPathToAppData, _installationUtils.SoftwareDefaultName);

            ParentTabViewModel.InstallationInfo.InstallationStep = InstallationViewModel.InstallationStepEnum.WaitingForUserToStartInstallation;

            // Declared dynamic because the two registry-settings interfaces are different generic
            // types; their members are resolved at runtime.
            dynamic registrySettings = null;
            var projectName = ParentTabViewModel.InstallationInfo.ProjectName;

            // An empty project name or one other than "Recovery" or "Eraser" throws, leaving the
            // step half-initialised: the path and step state are already set.
            if (!String.IsNullOrEmpty(projectName))
            {
                if (projectName == "Recovery")
                    registrySettings = CommonServiceLocator.ServiceLocator.Current.GetInstance<IRegistrySettings<EnigmaRecoveryRegistrySettings>>();
                else if (projectName == "Eraser")
                    registrySettings = CommonServiceLocator.ServiceLocator.Current.GetInstance<IRegistrySettings<EnigmaEraserRegistrySettings>>();
                else
                    throw new ArgumentException("InstallationFor variable content is unknown and cannot be processed!");
            }
            else
            {
                throw new ArgumentException("InstallationFor variable in app.config is null!");
            }

            // Language restore and persistence apply only to "Recovery"; "Eraser" only gets its
            // settings resolved.
            if (projectName == "Recovery")
            {
                #region Get Locale Settings

                CultureInfo languageInRegistry = null;

                // English default, replaced below if the stored default-language key holds a
                // parsable culture name.
                CultureInfo currentThreadCulture = new CultureInfo("en-US");

                // Get locale settings stored in the HE settings
                var tempLanguageObject = (registrySettings.GetKeyValueHKCU(registrySettings.SoftwareDefaultLanguageKeyName,
                    registrySettings.Settings));
                if (tempLanguageObject != null)
                {
                    try
                    {
                        currentThreadCulture = new CultureInfo(tempLanguageObject.ToString());
                    }
                    catch
                    {
                        // An unparseable stored default falls back to en-us.
                        currentThreadCulture = new CultureInfo("en-us");
                    }
                }

                // Check if the installer has language settings stored in HE settings
                tempLanguageObject = (registrySettings.GetKeyValueHKCU(registrySettings.SoftwareSelectedLanguageKeyName,
                    registrySettings.Settings));
                // A stored selection from an earlier run takes priority over everything else.
                if (tempLanguageObject != null)
                {
                    try
                    {                    
                        if ((tempLanguageObject.ToString() != null) && (!string.IsNullOrEmpty(tempLanguageObject.ToString())))
                        {
                            languageInRegistry = new CultureInfo(tempLanguageObject.ToString());
                        }
                    }
                    catch
                    {
                    }
                }

                // If the installer hasn't consulted languages in HE settings,  check the currentThreadCulture
                var currentCulture = Thread.CurrentThread.CurrentCulture.Name;
                // With no stored selection, the thread culture is used only if it matches the
                // list. For example, de-AT contains "de-" and is used, but en-US matches none of
                // the listed entries and falls back to the stored default or English.
                if (languageInRegistry == null)
                {
                    // Checks for the culture name of the thread. If trimmed or full name matches any of the languages supported
                    // then set the main language as whatever matches the requirement.
                    if (currentCulture.Contains("ru-RU") ||
                        currentCulture.Contains("en-AU") ||
                        currentCulture.Contains("en-CA") ||
                        currentCulture.Contains("en-GB") ||
                        currentCulture.Contains("de-") ||
                        currentCulture.Contains("es-") ||
                        currentCulture.Contains("fr-") ||
                        currentCulture.Contains("it-") ||
                        currentCulture.Contains("en-IN"))
                    {
                        // Set the main language as the requested Culture
                        ((BasicApp)Application.Current).Language = Thread.CurrentThread.CurrentCulture;
                        // The thread culture is kept in the field directly, bypassing the setter
                        // and its change notification.
                        _currentLanguage = Thread.CurrentThread.CurrentCulture;
                    }
                    else
                    {
                        // Set as a fallback the language of the software as per the HE settings. 
                        ((BasicApp)Application.Current).Language = currentThreadCulture;
                        // This is the culture from the stored default-language key, English when
                        // that key is absent.
                        _currentLanguage = currentThreadCulture;
                    }

                    // Store the language information in registry
                    registrySettings.CreateOrUpdateHKCU(registrySettings.SoftwareSelectedLanguageKeyName,
                        registrySettings.Settings, _currentLanguage.Name);
                }
                // If the main language is matching any language supported by the software then set it as 
                // it was selected the last time the installer was in use
                else
                {
                    // Restores the earlier selection as is, even when its language is not in the
                    // Languages dictionary.
                    _currentLanguage = languageInRegistry;
                    ((BasicApp)Application.Current).Language = languageInRegistry;
                }

                // After logging, the handler added below writes every later language change back
                // to the selected-language key. A handler is added each time this step is entered
                // for "Recovery".
                _logger.Info($"Language is : {_currentLanguage}");
                ((BasicApp)Application.Current).LanguageChanged += (sender, args) =>
                {
                    // The software event fires responding to a language change by the user. 

                    // Store the language information in registry
                    registrySettings.CreateOrUpdateHKCU(registrySettings.SoftwareSelectedLanguageKeyName,
                        registrySettings.Settings, args.NewLanguage.Name);
                };
                #endregion
            }
        }

        /// <summary>
        /// Identifier used for this step by the tab framework.
        /// </summary>
        public override string StepName => "InstallationStep1";

        /// <summary>
        /// Gets the order of this tab step. Based on the order, this tab step is turned on, while other tap steps with smaller order turned of.
        /// </summary>
        public override int Order
        {
            // Step 1, the first screen of the installer journey and the target of no earlier step.
            get { return 1; }
        }
        #endregion
    }
}
