/*
 * Runs the desktop console's startup and shutdown over a WCF recovery service. OnStartup does its
 * steps in order: it connects to the service, exits if another instance is already running,
 * registers callbacks, starts a heartbeat thread, picks the UI language, loads the UI
 * configuration, records the first launch in the registry, checks for a newer compatibility
 * database and then shows the shell. Two messenger handlers, a window-message hook, the download
 * callback and the heartbeat can later hide, close or kill the application. The version info
 * returned by the update check is stored in a field and used again when the download finishes.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using ZALNETRO.Console.Controls;
using ZALNETRO.Console.Messages;
using ZALNETRO.Console.Properties;
using ZALNETRO.Console.View;
using ZALNETRO.Enums;
using ZALNETRO.UIComponents.Controls;
using ZALNETRO.Utils;
using ZALNETRO.WcfClient.Contracts;
using ZALNETRO.WcfClient.RecoveryDataServiceReference;
using CommonServiceLocator;
using Microsoft.Win32;
using File = System.IO.File;

namespace ZALNETRO.Console
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    /// <inheritdoc cref="ZALNETRO.UIComponents.Controls.BasicApp" />
    public partial class App : BasicApp
    {
        #region class variables

        /// <summary>
        /// WM_APP is the start of the Win32 range for application-defined messages, so
        /// WM_CLOSE_FROM_INSTALLER is 0x8000 + 10 = 32778, the value that WndProc compares against.
        /// </summary>
        private const int WM_APP = 0x8000;             // 32768
        private const int WM_CLOSE_FROM_INSTALLER = WM_APP + 10;

        /// <summary>
        /// Created in the constructor and closed near the end of OnStartup, after the configuration
        /// load and the database check and just before the shell is shown.
        /// </summary>
        private readonly CustomSplashScreen _splash;
        /// <summary>
        /// Set by the update check in OnStartup; CompatibilityDbDownloaded reads it to check the
        /// downloaded file size and to write the version file, and returns early when it is null.
        /// </summary>
        private CompatibilityDbVersionInfo _compatibilityDbVersionInfo;
        /// <summary>
        /// Runs PingService; it is a background thread, so it does not keep the process alive once
        /// the UI shuts down.
        /// </summary>
        private Thread _heartBeatThread;

        #endregion

        protected override string LocalizationPrefix
        {
            get { return "pack://application:,,,/ZALNETRO.Console;component/Resources/Localization/Lang."; }
        }

        #region override properties

        protected override string AppGuid
        {
            get { return "54D1ED88-D2DC-4840-B6C6-102C6F8679B7"; }
        }

        #endregion

        #region static constructor and constructor

        static App()
        {
            // We initialize Dispatcher thread that way in order to make ViewModelBase instances
            // capable to work with UI thread Dispatcher
            GalaSoft.MvvmLight.Threading.DispatcherHelper.Initialize();
        }

        public App()
        {
            _splash = new CustomSplashScreen();
        }
        #endregion
        #region override methods
        /// <summary>
        /// Order matters: settings are upgraded and the kernel is passed to BasicApp before any
        /// ServiceLocator lookup, and the service connection and the single-instance check happen
        /// before base.OnStartup runs.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            UpgradeUserSettings();
            InitBasicApp(Bootstrap.Instance.Kernel);
            try
            {
                var commonService = ServiceLocator.Current.GetInstance<ICommonService>();
                
                // When another instance is running, this asks the service to make the console
                // visible and then kills the current process; Kill ends the process at once, so
                // OnExit and its close event never run here.
                if (CheckForRunningApp())
                {
                    TaskHelper.RunTaskSynchronously(() => commonService.RequestConsoleChangeVisibility(true));
                    Process.GetCurrentProcess().Kill();
                    return;
                }

                // Each service call is run synchronously, so initialisation and all callback
                // registrations are complete before the UI is built.
                TaskHelper.RunTaskSynchronously(() => commonService.InitAsync(FolderUtils.GetCommonFilesFolder()));
                TaskHelper.RunTaskSynchronously(() => commonService.RegisterForCallbackAsync(CallbackType.ConsoleVisibility));
                // Device notices (scan popups) and the compatibility database download reach the
                // Console only through these callbacks.
                TaskHelper.RunTaskSynchronously(() => commonService.RegisterForCallbackAsync(CallbackType.UsbConnect));
                TaskHelper.RunTaskSynchronously(() => commonService.RegisterForCallbackAsync(CallbackType.DbCompatiblityUpdate));

                // The service instance reaches PingService as the thread start parameter.
                _heartBeatThread = new Thread(PingService) { IsBackground = true };
                _heartBeatThread.Start(commonService);
            }
            catch (EndpointNotFoundException e1)
            {
                // It means that RS is not installed. It can't happen in common cases.
                Logger.ErrorException("Couldn't connect to recovery service. Exiting.", e1);
                // Killing the process here means neither base.OnStartup nor the rest of startup
                // runs.
                Process.GetCurrentProcess().Kill();
                return;
            }

            base.OnStartup(e);

            // If the user never picked a language, the thread culture is used when its name
            // contains one of the listed tags. For example, "de-AT" matches "de-" and "en-GB"
            // matches exactly, while "en-US" matches none and falls back to DefaultLanguage.
            if (!Settings.Default.LanguageChangedByUser)
            {
                //try to use default system language
                var currentLang = Thread.CurrentThread.CurrentCulture.Name;
                if (currentLang.Contains("ru-RU") ||
                    currentLang.Contains("en-AU") ||
                    currentLang.Contains("en-CA") ||
                    currentLang.Contains("en-GB") ||
                    currentLang.Contains("de-") ||
                    currentLang.Contains("es-") ||
                    currentLang.Contains("fr-"))
                {
                    //is set in LocalizationManager, so we should set it manually
                    Language = Thread.CurrentThread.CurrentCulture;
                }
                else
                {
                    Language = Settings.Default.DefaultLanguage;
                }
            }
            else
            {
                Language = Settings.Default.DefaultLanguage;
            }
            // Later language changes go through OnLanguageChanged, which saves them and reloads
            // the configuration.
            LanguageChanged += OnLanguageChanged;
            Logger.Info("Current language {0}", Language.Name);

            //init common UI repository
            var config = ServiceLocator.Current.GetInstance<IConsoleUiConfigurationService>();
            try
            {
                // A NoInternet fault is only logged, and startup continues without the
                // configuration; other faults from this call are not caught here.
                TaskHelper.RunTaskSynchronously(() => config.LoadConfigurationAsync(System.Globalization.CultureInfo.CurrentCulture));
            }
            catch (FaultException<NoInternet>)
            {
                Logger.Error("Could not configure ConsoleUI beacause of NoInternet fault.");
            }


            // Any exception inside this call is swallowed, so first-launch tracking cannot stop
            // startup.
            PublishFirstLaunchEvent();

            try
            {
                var callbackService = ServiceLocator.Current.GetInstance<ICallbackService>();
                // The handler is attached before any download is started, so the completion
                // callback is not missed.
                callbackService.CompatibilityDbDownloaded += CompatibilityDbDownloaded;
                // A null result means there is no update information, and the whole download
                // decision is skipped.
                _compatibilityDbVersionInfo = TaskHelper.RunTaskSynchronously(() => config.CheckForCompatibilityDbUpdateAsync());
                if (_compatibilityDbVersionInfo != null)
                {
                    // The local version file is the JSON that CompatibilityDbDownloaded writes or
                    // patches after a successful replace.
                    var configfilename = ConfigurationManager.AppSettings["compatibilityDbConfigFilename"];
                    var path = Path.Combine(FolderUtils.GetCommonFilesFolder().FullName, configfilename);
                    // Without a local version file the database is always downloaded; startup does
                    // not wait for the download, and completion arrives later through
                    // CompatibilityDbDownloaded.
                    if (!File.Exists(path))
                    {
                        config.DownloadCompatibilityDbAsync(new Uri(_compatibilityDbVersionInfo.DownloadLink));
                    }
                    else
                    {
                        var cv = _compatibilityDbVersionInfo;
                        var cvDownloaded = Newtonsoft.Json.JsonConvert.DeserializeObject<CompatibilityDbVersionInfo>(File.ReadAllText(path));
                        // A download starts only when the remote version is strictly greater. For
                        // example, remote 5 against stored 4 downloads, while 4 against 4 does
                        // nothing.
                        if (cv.Version > cvDownloaded.Version)
                        {
                            Logger.Info("New Compatibility db is available");
                            Logger.Info("Download in progress...");
                            config.DownloadCompatibilityDbAsync(new Uri(_compatibilityDbVersionInfo.DownloadLink));
                        }
                    }
                }
            }
            catch (FaultException<NoInternet>)
            {
                Logger.Error("Could not check if compatibility db has been updated because of NoInternet fault.");
            }
            catch (Exception ex)
            {
                // Any other error, such as an unreadable version file, is logged so the shell
                // still opens.
                Logger.ErrorException(ex.Message, ex);
            }
            try
            {
                Logger.Info("Try closing splashscreen");
                // Closing the splash is guarded so that a failure here cannot stop the shell from
                // being shown.
                _splash.Close();
                Logger.Info("Splashscreen closed");
            }
            catch (Exception ex)
            {
                Logger.ErrorException(ex.Message, ex);
            }

            var shell = ServiceLocator.Current.GetInstance<ShellView>();
            Logger.Info("Opening ShellView.");
            shell.Show();

            // The visible flag selects ActivateWindow or Hide; hiding leaves the process running.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<ChangeConsoleVisibilityMessage>(
                this,
                m =>
                {
                    if (m.IsVisible)
                    {
                        ServiceLocator.Current.GetInstance<ShellView>().ActivateWindow();
                    }
                    else
                    {
                        ServiceLocator.Current.GetInstance<ShellView>().Hide();
                    }
                });
            // WndProc sends this message; closing the shell and calling Shutdown ends the
            // application through the normal path, so OnExit runs.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<ShutdownMessage>(
                this,
                m =>
                {
                    ServiceLocator.Current.GetInstance<ShellView>().Close();
                    Current.Shutdown();
                });

            // The hook is attached to the main window's handle; when no HwndSource exists,
            // installer messages are not intercepted.
            var source = HwndSource.FromHwnd(new WindowInteropHelper(MainWindow).Handle);
            if (source != null)
            {
                source.AddHook(WndProc);
            }
        }

        protected override void OnExit(ExitEventArgs e)
        {
            // The close event is published only on a normal exit; the paths that kill the process
            // skip it.
            ServiceLocator.Current.GetInstance<ITrackingService>().PublishCloseEvent(ApplicationNames.Console);
            
            base.OnExit(e);
        }

        ///<summary>
        /// Called when new database has finished downloading
        ///</summary>
        private void CompatibilityDbDownloaded(object sender, CompatibilityDbDownloadedEventArgs e)
        {
            // The download is accepted only if its length equals the expected FileSize. Then the
            // live database is swapped in and the version file is patched or created; any failure
            // restores the version file and deletes the download.
            Logger.Info("New Compatibility db has been sucessfully downloaded");
            var configfilename = ConfigurationManager.AppSettings["compatibilityDbConfigFilename"];
            var newDbPath = Path.Combine(e.DbPath, e.DbFilename);
            // The live database has a fixed file name and is in the same folder as the downloaded
            // file.
            var oldDbPath = Path.Combine(e.DbPath, "DevicesCompatibility.db");
            var oldDbBackup = Path.Combine(e.DbPath, "DevicesCompatibility.db.backup");
            var oldConfigPath = Path.Combine(FolderUtils.GetCommonFilesFolder().FullName, configfilename);
            var oldConfigBackup = Path.Combine(FolderUtils.GetCommonFilesFolder().FullName, configfilename + ".backup");
            try
            {
                // Returning here still runs the finally block, which removes leftover backup
                // files.
                if (_compatibilityDbVersionInfo == null) return;
                {
                    Logger.Info("Compatibility db Version :" + _compatibilityDbVersionInfo.Version);
                    var fileInfo = new FileInfo(newDbPath);
                    Logger.Info("Compatibility db Size:" + fileInfo.Length + " bytes");
                    // The byte length is the only check on the download. For example, an expected
                    // FileSize of 1048576 against a 1048000-byte file leads to the corrupt branch
                    // and deletes the download.
                    if (_compatibilityDbVersionInfo.FileSize == fileInfo.Length)
                    {
                        // If the live database is locked, the method returns and leaves the
                        // downloaded file where it is.
                        if (FileUtils.IsFileLocked(oldDbPath))
                        {
                            Logger.Info("A process locks the database file, overwriting existing database is impossible, operation postponed to next software startup");
                            return;
                        }

                        Logger.Info("Replace existing compatibility db with downloaded one.");
                        // File.Replace moves the downloaded file onto the live path and the
                        // previous database to the backup path, so newDbPath no longer exists
                        // afterwards.
                        File.Replace(newDbPath, oldDbPath, oldDbBackup);
                        Logger.Info("Replace completed.");
                        if (File.Exists(oldConfigPath))
                        {
                            // The backup lets the catch block restore the version file if the
                            // rewrite fails; finally deletes it on every path.
                            File.Copy(oldConfigPath, oldConfigBackup);
                            // Only the "version" and "filesize" values are replaced, and the other
                            // keys in the file are kept.
                            var config = Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(oldConfigPath));
                            var version = config["version"];
                            var length = config["filesize"];
                            version.Replace(_compatibilityDbVersionInfo.Version);
                            length.Replace(_compatibilityDbVersionInfo.FileSize);
                            using (var file = File.CreateText(oldConfigPath))
                            using (var writer = new Newtonsoft.Json.JsonTextWriter(file))
                            {
                                config.WriteTo(writer);
                            }
                        }
                        else
                        {
                            Logger.Info("Try creating compatibilityDbVersion.json config file");
                            // Without an existing file, the raw JSON of the version info is
                            // written as the new version file.
                            File.WriteAllText(oldConfigPath, _compatibilityDbVersionInfo.JsonStream);
                            Logger.Info("config file compatibilityDbVersion.json successfully created");
                        }
                    }
                    else
                    {
                        Logger.Error("Downloaded compatibility database is corrupt");
                        File.Delete(newDbPath);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Error raised when trying to replace downloaded database with existing one.");
                Logger.ErrorException(ex.Message, ex);
                // Restoring from the backup overwrites a half-written version file; the download
                // is then deleted so a later attempt starts clean.
                if (File.Exists(oldConfigBackup))
                {
                    File.Copy(oldConfigBackup, oldConfigPath, true);
                }
                if (File.Exists(newDbPath))
                {
                    File.Delete(newDbPath);
                }
            }
            finally
            {
                if (File.Exists(oldConfigBackup)) File.Delete(oldConfigBackup);
                if (File.Exists(oldDbBackup)) File.Delete(oldDbBackup);
            }
        }

        #endregion
       
        /// <summary>
        /// Publishes first launch event to Tracking service and marks application launch in registry
        /// </summary>
        private void PublishFirstLaunchEvent()
        {
            // The value has three states. If it is missing, this is a first run; if it is "True",
            // the first run was already reported; any other value means an earlier report failed
            // and is retried.
            var registryValue = "Launched";
            // "g" is the general short date and time pattern of the current culture.
            var runDateTime = DateTime.Now.ToString("g");
            try
            {
                var trackingService = ServiceLocator.Current.GetInstance<ITrackingService>();
                // The key is opened writable so that SetValue can record the outcome.
                var key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Enigma Recovery\ER01", true);
                if (key != null)
                {
                    // SetValue stores a bool as the string "True" or "False", which is why it is
                    // compared with true.ToString() below.
                    var lauchValue = key.GetValue(registryValue);
                    if (lauchValue == null)
                    {
                        // Registry key does not exist. Trying to publish tracking event about first software run.
                        try
                        {
                            trackingService.PublishFirstRun(runDateTime);
                            key.SetValue(registryValue, true);
                            // IsFirstLaunch becomes true only when the report succeeds during this
                            // run.
                            Settings.Default.IsFirstLaunch = true;
                        }
                        catch (Exception)
                        {
                            // If publish is unsuccessful key value is false. 
                            // So next time software is run event will be published again; 
                            key.SetValue(registryValue, false);
                        }
                        finally
                        {
                            key.Close();
                        }
                    }
                    else
                    {
                        //key exists
                        if (lauchValue.ToString() == true.ToString())
                        {
                            // An earlier successful report means this is not a first launch.
                            Settings.Default.IsFirstLaunch = false;
                        }
                        else
                        {
                            try
                            {
                                trackingService.PublishFirstRun(runDateTime);
                                key.SetValue(registryValue, true);
                                Settings.Default.IsFirstLaunch = true;
                            }
                            catch (Exception)
                            {
                                // Storing false makes the next start retry the report.
                                key.SetValue(registryValue, false);
                            }
                            finally
                            {
                                key.Close();
                            }
                        }
                    }
                }
                else
                {
                    // registery key does not exist --> first run of software
                    var newKey = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Enigma Recovery\ER01");
                    if (newKey != null)
                    {
                        try
                        {
                            trackingService.PublishFirstRun(runDateTime);
                            newKey.SetValue(registryValue, true);
                            Settings.Default.IsFirstLaunch = true;
                        }
                        catch (Exception)
                        {
                            newKey.SetValue(registryValue, false);
                        }
                        finally
                        {
                            newKey.Close();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Saving the new language and the user-choice flag makes later startups skip culture
        /// detection; the configuration is then reloaded for that language, and a NoInternet fault
        /// is only logged as a warning.
        /// </summary>
        private async void OnLanguageChanged(object s, InputLanguageChangedEventArgs eLang)
        {
            Logger.Info("New language {0}.", eLang.NewLanguage);
            Settings.Default.DefaultLanguage = eLang.NewLanguage;
            Settings.Default.LanguageChangedByUser = true;
            Settings.Default.Save();
            var config = ServiceLocator.Current.GetInstance<IConsoleUiConfigurationService>();

            try
            {
                await config.LoadConfigurationAsync(eLang.NewLanguage);
            }
            catch (FaultException<NoInternet> f)
            {
                Logger.WarnException("No internet while changing language.", f);
            }
        }

        #region message handlers
        /// <summary>
        /// Settings.Upgrade copies user settings from an earlier version; saving CallUpgrade as
        /// false makes this run only until the flag is set again.
        /// </summary>
        private static void UpgradeUserSettings()
        {
            if (Settings.Default.CallUpgrade)
            {
                Settings.Default.Upgrade();
                Settings.Default.CallUpgrade = false;
                Settings.Default.Save();
            }
        }

        /// <summary>
        /// Only WM_CLOSE_FROM_INSTALLER with wParam 135 is acted on; every message returns zero,
        /// and handled is set only for that one.
        /// </summary>
        protected IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == WM_CLOSE_FROM_INSTALLER && wParam == new IntPtr(135))
            {
                var source = System.Windows.Interop.HwndSource.FromHwnd(new System.Windows.Interop.WindowInteropHelper(MainWindow).Handle);
                if(source != null)
                {
                    // The hook is removed before shutdown is signalled, so a repeated message
                    // cannot send a second ShutdownMessage.
                    source.RemoveHook(WndProc);
                }

                //signal shutdown.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new ShutdownMessage());
                handled = true;
            }

            return IntPtr.Zero;
        }
        #endregion

        /// <summary>
        /// This method continuously pings the service. If ping fails, the application closes.
        /// </summary>
        /// <param name="state"><see cref="ICommonService"/></param>
        private async void PingService(object state)
        {
            // The state object is the ICommonService instance passed in by Thread.Start in
            // OnStartup.
            var commonService = (ICommonService)state;
            
            while (true)
            {
                try
                {
                    await commonService.PingAsync();
                }
                catch(Exception ex)
                {
                    Logger.ErrorException("Service ping failed.", ex);
                    // The message box is queued on the UI dispatcher because this code does not
                    // run on the UI thread.
                    Dispatcher.BeginInvoke(new Action(() =>
                        {
                            MessageBox.Show(Current.MainWindow, "Contoso Restore service failed, application closing.");
                        }));
                    // The first failed ping ends the process, so OnExit does not run.
                    Process.GetCurrentProcess().Kill();
                    break;
                }

                // A 300 ms pause between pings means a lost service is noticed within about 300 ms
                // plus the time of one ping.
                await Task.Delay(TimeSpan.FromMilliseconds(300));
            }
        }
    }
}
