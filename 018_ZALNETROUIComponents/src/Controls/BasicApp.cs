/*
 * Base class for the WPF applications that sets up logging, the Ninject-backed service locator,
 * Rollbar error reporting and a single-instance mutex, and swaps localized resource dictionaries
 * at run time. A subclass calls InitBasicApp with its kernel early in startup. Until then Logger
 * is null and unhandled exceptions are not routed to HandleException. CheckForRunningApp stores a
 * mutex in a static field that OnExit releases. Setting Language replaces the merged localization
 * dictionary and raises LanguageChanged with the new and old cultures.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using CommonServiceLocator;
using ZALNETRO.Infrastructure.Settings.EnigmaEraser;
using ZALNETRO.Infrastructure.Settings.EnigmaRecovery;
using ZALNETRO.Infrastructure.Utils;
using ZALNETRO.Tracking;
using ZALNETRO.Utils;
using log4net.Config;
using Ninject;
using Ninject.Extensions.Logging;
using Rollbar;
using ILogger = Ninject.Extensions.Logging.ILogger;

namespace ZALNETRO.UIComponents.Controls
{
    public abstract class BasicApp : Application
    {
        /// <summary>
        /// URI prefix of the localization dictionaries. The culture name and ".xaml" are appended
        /// to it, and it also marks which merged dictionaries are localized.
        /// </summary>
        protected abstract string LocalizationPrefix { get; }

        private CultureInfo _uiCultureInfo = Thread.CurrentThread.CurrentUICulture;

        protected ILogger Logger { get; private set; }

        /// <summary>
        /// Static, so the handle lives for the whole process; it is null when no mutex was kept.
        /// </summary>
        private static Mutex _mutex;

        public event EventHandler<InputLanguageChangedEventArgs> LanguageChanged;

        public CultureInfo Language
        {
            get { return _uiCultureInfo; }
            set
            {
                if (value == null) throw new ArgumentNullException("value");
                var oldCulture = _uiCultureInfo;
                Thread.CurrentThread.CurrentUICulture = value;
                _uiCultureInfo = value;

                ResourceDictionary dict = new ResourceDictionary();
                try
                {
                    // The parent culture is used, so "de-DE" loads "{prefix}de.xaml". A neutral
                    // culture such as "de" uses its own name.
                    dict.Source = new Uri($"{LocalizationPrefix}{(value.IsNeutralCulture ? value.Name : value.Parent.Name)}.xaml", UriKind.Absolute);
                }
                catch (IOException e)
                {
                    // Setting Source loads the dictionary. When no file exists for the culture,
                    // that load throws IOException and English is used instead.
                    dict.Source = new Uri($"{LocalizationPrefix}en.xaml", UriKind.Absolute);
                }

                // Finds the first merged dictionary from this prefix other than en.xaml, so the
                // English dictionary stays merged underneath and only the previously chosen
                // language is swapped. For example, going from de to fr replaces {prefix}de.xaml
                // with {prefix}fr.xaml.
                var dictionaryToRemove = Application.Current.Resources.MergedDictionaries
                                                     .Where((ResourceDictionary d) =>
                                                                {
                                                                    return (d.Source != null) && 
                                                                           d.Source.OriginalString.StartsWith(LocalizationPrefix) &&
                                                                           !d.Source.OriginalString.StartsWith($"{LocalizationPrefix}en.xaml");
                                                                })
                                                     .FirstOrDefault();
                if (dictionaryToRemove != null)
                {
                    // Replacing in place keeps the dictionary's position, which matters because
                    // later merged dictionaries win when keys collide.
                    int index = Application.Current.Resources.MergedDictionaries.IndexOf(dictionaryToRemove);
                    Application.Current.Resources.MergedDictionaries[index] = dict;
                }
                else
                {
                    // When no other language is merged yet, the new dictionary is appended last so
                    // it overrides earlier ones.
                    Application.Current.Resources.MergedDictionaries.Add(dict);
                }

                LanguageChanged?.Invoke(this, new InputLanguageChangedEventArgs(value, oldCulture));
            }
        }

        /// <summary>
        /// Must run before the service locator or Logger is used. It configures log4net from the
        /// app config and publishes the kernel as the global ServiceLocator, and only then resolves
        /// the logger factory through it.
        /// </summary>
        protected void InitBasicApp(IKernel kernel)
        {
            XmlConfigurator.Configure();

            var serviceLocator = new NinjectServiceLocator(kernel);
            ServiceLocator.SetLocatorProvider(
                delegate
                {
                    return serviceLocator;
                });

            var loggerFactory = ServiceLocator.Current.GetInstance<ILoggerFactory>();
            Logger = loggerFactory.GetCurrentClassLogger();

            // Hooked after Logger is assigned because HandleException logs through it.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            string distinctId;

            var projectName = System.Configuration.ConfigurationManager.AppSettings["ProjectName"];
            // The registry-settings type used to resolve the unique-ID generator depends on
            // whether ProjectName contains "Eraser". A missing setting takes the recovery branch.
            if (projectName != null && projectName.Contains("Eraser"))
            {
                var unique = serviceLocator.GetInstance<ISoftwareUniqueIDGenerator<EnigmaEraserRegistrySettings>>();
                distinctId = unique.GetUID();
            }
            else
            {
                var unique = serviceLocator.GetInstance<ISoftwareUniqueIDGenerator<EnigmaRecoveryRegistrySettings>>();
                distinctId = unique.GetUID();
            }

            var osVersion = SysUtil.GetOSVersionAndCaption();
            // Environment details attached as custom data to each Rollbar payload.
            var payloadData = new System.Collections.Generic.Dictionary<string, object>
                {
                    {"OS product name", osVersion.Key},
                    {"OS version", osVersion.Value},
                    {"Architecture", SysUtil.ProgramBits.ToString()},
                    {"Current culture", Thread.CurrentThread.CurrentCulture.ToString()},
                    {"DotNetVersionsInstalled", NetVersion.DotNetFrameworksInstalled},
                    {"Distinct_id", distinctId}
                };

            var config = new RollbarInfrastructureConfig("YOUR_ROLLBAR_ACCESS_TOKEN", "production");
            // Runs on each outgoing payload. It stamps the assembly version, then merges the
            // payload's own custom entries into the shared dictionary without overwriting keys
            // already there, so startup values win on a clash. The same dictionary object is
            // assigned to every payload, so keys merged in from one payload remain for later ones.
            config.RollbarLoggerConfig.RollbarPayloadManipulationOptions.Reconfigure(new RollbarPayloadManipulationOptions(
                    payload =>
                        {
                            payload.Data.CodeVersion = AssemblyInfo.Version.ToString();
                            if (payload.Data.Custom != null)
                            {
                                foreach (var pair in payload.Data.Custom)
                                {
                                    if (!payloadData.ContainsKey(pair.Key))
                                    {
                                        payloadData.Add(pair.Key, pair.Value);
                                    }
                                }
                            }
                            payload.Data.Custom = payloadData;
                        }, null, null));
            RollbarInfrastructure.Instance.Init(config);

            Logger.Info($"Init completed. BUILD - {AssemblyInfo.Version} ({AssemblyInfo.BuildDate})");
        }

        /// <summary>
        /// The mutex guid of an app that checks it with CheckForRunningApp().
        /// </summary>
        protected virtual string AppGuid => null;

        protected bool CheckForRunningApp() => CheckForRunningApp(AppGuid);

        /// <summary>
        /// When AppGuidUtil reports true, this returns true and keeps no mutex. Otherwise the mutex
        /// it handed back is stored so OnExit can release it, and false is returned.
        /// </summary>
        protected bool CheckForRunningApp(string guid)
        {
            Mutex mutex;
            if (AppGuidUtil.CheckForRunningApp(guid, out mutex))
            {
                return true;
            }

            _mutex = mutex;
            return false;
        }

        protected override void OnExit(ExitEventArgs e)
        {
            // Null-conditional because OnExit can run when InitBasicApp never did.
            Logger?.Info($"Shutting down. BUILD - {AssemblyInfo.Version} ({AssemblyInfo.BuildDate})");
            // Clearing the field afterwards makes a repeated call skip the release.
            _mutex?.ReleaseMutex();
            _mutex = null;
            base.OnExit(e);
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject is typed as object and need not be an Exception, so ex may be null
            // here.
            var ex = e.ExceptionObject as Exception;
            HandleException(ex);
        }

        /// <summary>
        /// Reports to Rollbar, then handles the exception by type. A TaskCanceledException shuts
        /// the app down quietly. Any other exception is sent as a crash report to the analytics
        /// service, logged as fatal and shown in an error box, and the app shuts down with exit
        /// code -4. Any exception thrown while reporting is absorbed, so the logging and shutdown
        /// still happen.
        /// </summary>
        private void HandleException(Exception ex)
        {
            try
            {
                RollbarLocator.RollbarInstance.Error(ex);
                // For a canceled task the early return skips the analytics report, the fatal log
                // and the message box, and shutdown uses the default exit code.
                if (ex is System.Threading.Tasks.TaskCanceledException)
                {
                    if (Application.Current == null)
                    {
                        Logger.Info("The app is dead.");
                        return;
                    }
                    Current.Shutdown();
                    return;
                }
                ServiceLocator.Current.GetInstance<IMixPanelAnalyticsApi>().PublishCrashReport(
                    ex.Message,
                    ex.Source,
                    ex.StackTrace,
                    ex.InnerException?.StackTrace);
            }
            catch (Exception)
            {
                //swallow possible error.. just show a message with appropriate content
            }
            if (ex != null)
            {
                Logger.FatalException("Unhandled exception.", ex);
            }
            else
            {
                Logger.Fatal("Unhandled exception.");
            }

            // Without a running Application there is nothing to show the box on or shut down.
            if (Application.Current == null)
            {
                Logger.Info("The app is dead.");
                return;
            }

            MessageBox.Show(
                "Device Recovery has encountered a problem and needs to close." + Environment.NewLine +
                "We are sorry for the inconvenience.",
                "Application error", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            Current.Shutdown(-4);
        }
    }
}
