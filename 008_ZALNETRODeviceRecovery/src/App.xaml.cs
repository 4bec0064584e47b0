using System;
using System.Globalization;
using System.Windows;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Messaging;
using ZALNETRO.DeviceRecovery.Messages;
using ZALNETRO.DeviceRecovery.View;
using ZALNETRO.Enums;
using ZALNETRO.MVVM.Messages;
using ZALNETRO.RecoveryLib;
using ZALNETRO.UIComponents.Controls;
using ZALNETRO.Utils;
using ZALNETRO.XMLConfigurator;
using ZALNETRO.XMLConfigurator.iTunes;

namespace ZALNETRO.DeviceRecovery
{
    /// <summary>
    /// The recovery tool, as the console starts it:
    /// ZALNETRO.DeviceRecovery.exe --lang &lt;culture&gt; --dev &lt;DeviceType&gt; [--scan &lt;guid&gt;].
    /// </summary>
    public partial class App : BasicApp
    {
        protected override string LocalizationPrefix => "pack://application:,,,/ZALNETRO.DeviceRecovery;component/Lang/Lang.";

        /// <summary>The console shows, instead of starting, the tool while this mutex is held.</summary>
        protected override string AppGuid => "38CB2F70-B546-4B8F-BD4D-F050DD33CE1E";

        public DeviceType DeviceType { get; private set; }

        static App()
        {
            GalaSoft.MvvmLight.Threading.DispatcherHelper.Initialize();
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            var language = CultureInfo.CurrentUICulture;
            Guid? scanId = null;
            for (var i = 0; i + 1 < e.Args.Length; i += 2)
            {
                switch (e.Args[i])
                {
                    case "--lang": language = new CultureInfo(e.Args[i + 1]); break;
                    case "--dev": DeviceType = (DeviceType)Enum.Parse(typeof(DeviceType), e.Args[i + 1], true); break;
                    case "--scan": scanId = Guid.Parse(e.Args[i + 1]); break;
                }
            }

            InitBasicApp(Bootstrap.Instance.Kernel);
            if (CheckForRunningApp())
            {
                Logger.Info("The recovery tool is already running.");
                Shutdown();
                return;
            }
            base.OnStartup(e);
            Language = language;

            // The user folder holds the configuration, the saved scans and their manifests.
            var userFolder = FolderUtils.GetScansFolderForEnigmaRecovery().Parent;
            var projectName = System.Configuration.ConfigurationManager.AppSettings["ProjectName"];
            ServiceLocator.Current.GetInstance<IManifestProvider>().Init(userFolder, projectName);
            ServiceLocator.Current.GetInstance<IRecoveryDataProvider>().Init(userFolder);
            var itunesConfigurationProvider = ServiceLocator.Current.GetInstance<IItunesConfigurationProvider>();
            itunesConfigurationProvider.Init(userFolder);
            itunesConfigurationProvider.LoadItunesConfigurationAsync().Wait();
            var configurationProvider = ServiceLocator.Current.GetInstance<IConfigurationProvider>();
            // Copies the configuration, signatures and query files shipped with the tool into the user folder when absent.
            configurationProvider.Init(userFolder);
            try
            {
                configurationProvider.LoadConfiguration(language);
            }
            catch (Exception ex)
            {
                // Offline: the cached configuration, if any, has been read.
                Logger.ErrorException("Could not load the latest configuration.", ex);
            }

            Messenger.Default.Register<ShutdownMessage>(this, m => Current.Shutdown());
            var shell = ServiceLocator.Current.GetInstance<ShellView>();
            MainWindow = shell;
            // Sent once the shell's own load (which shows the main menu) has begun.
            if (scanId.HasValue)
            {
                shell.Loaded += (s, a) => Messenger.Default.Send(new OpenScanResultsMessage(scanId.Value));
            }
            shell.Show();
        }
    }
}
