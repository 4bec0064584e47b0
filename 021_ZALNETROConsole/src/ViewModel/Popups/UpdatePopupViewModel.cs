/*
 * Checks for a newer application version, downloads its installer into the temp folder and runs
 * it. On load the service is asked for version info; a null version sends a global popup about
 * needing internet and closes this popup. The download command starts a WebClient whose progress
 * and completion events drive Progress and the final step. On completion the client is unhooked
 * and disposed, and a successful download launches the installer and broadcasts a ShutdownMessage.
 * Closing the popup during a download cancels it, which ends quietly.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Cache;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using ZALNETRO.Console.Messages;
using ZALNETRO.MVVM.Messages;
using ZALNETRO.MVVM.ViewModel;
using ZALNETRO.Utils;
using ZALNETRO.WcfClient.Contracts;
using ZALNETRO.WcfClient.RecoveryDataServiceReference;
using Ninject.Extensions.Logging;
using ShutdownMessage = ZALNETRO.Console.Messages.ShutdownMessage;
using Version = System.Version;

namespace ZALNETRO.Console.ViewModel.Popups
{
    public class UpdatePopupViewModel : CommonDialogViewModel
    {
        private readonly IConsoleUiConfigurationService _service;

        private bool _isNewVersionAvailable;

        public bool IsNewVersionAvailable
        {
            get { return _isNewVersionAvailable; }
            set { Set(() => IsNewVersionAvailable, ref _isNewVersionAvailable, value); }
        }

        private Version _version;

        public Version Version
        {
            get { return _version; }
            set { Set(() => Version, ref _version, value); }
        }

        private int _progress;

        public int Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }

        private ICommand _downloadCommand;
        public ICommand DownloadCommand => _downloadCommand ?? (_downloadCommand = new RelayCommand(() =>
        {
            Progress = 0;
            IsDownloading = true;
            // The file keeps the name of the link's last URI segment, so a link ending in
            // /setup.exe is saved as setup.exe in the user's temp folder. This reads _ver, so it
            // relies on the load step having filled it.
            _tempPath = Path.Combine(Path.GetTempPath(), _ver.DownloadLink.Segments.Last());
            // Caching is turned off both by the policy and by the header, so a new release
            // published under the same link is fetched fresh.
            _client = new WebClient { CachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore) };
            _client.Headers.Add("Cache-Control", "no-cache");
            _client.Encoding = Encoding.UTF8;
            _client.DownloadFileCompleted += ClientOnDownloadFileCompleted;
            _client.DownloadProgressChanged += ClientOnDownloadProgressChanged;
            _client.DownloadFileAsync(_ver.DownloadLink, _tempPath);
        }));

        private WebClient _client;
        private VersionInfo _ver;

        private bool _isDownloading;

        public bool IsDownloading
        {
            get { return _isDownloading; }
            set { Set(() => IsDownloading, ref _isDownloading, value); }
        }

        private string _tempPath;

        private bool _isError;

        public bool IsError
        {
            get { return _isError; }
            set { Set(() => IsError, ref _isError, value); }
        }

        public LicenseInfoViewModel LicenseInfoViewModel { get; }

        private ICommand _onCloseCommand;
        public ICommand OnCloseCommand => _onCloseCommand ?? (_onCloseCommand = new RelayCommand(() =>
        {
            if (IsDownloading)
            {
                // Cancelling still raises DownloadFileCompleted with Cancelled set, so cleanup
                // happens in that handler.
                _client.CancelAsync();
            }
        }));

        public UpdatePopupViewModel(ILogger logger, LicenseInfoViewModel licenseInfoViewModel, IConsoleUiConfigurationService service) : base(logger)
        {
            this._service = service;
            this.LicenseInfoViewModel = licenseInfoViewModel;
        }

        protected override async Task ExecuteOnLoad()
        {
            IsBusy = true;

            _ver = (await _service.CheckForUpdatedVersionAsync());
            IsBusy = false;

            if (_ver.Version == null)
            {
                MessengerInstance.Send(new GlobalOpenPopupMessage(GlobalOpenPopupMessage.PopupType.CheckUpdatesRequireInternet));
                DialogResult = false;
                return;
            }

            // IsNewVersionAvailable comes from comparing the running assembly with the reported
            // version. Version is published either way.
            IsNewVersionAvailable = AssemblyInfo.IsCurrentAssemblyOlderThan(_ver.Version);
            Version = _ver.Version;
        }

        private void ClientOnDownloadProgressChanged(object s, DownloadProgressChangedEventArgs e)
        {
            // Computes the percentage of bytes received. For example, 300 of 1200 bytes gives
            // 30000 / 1200 = 25, and the cast to int drops any fraction.
            Progress = (int)(100 * e.BytesReceived / (decimal)e.TotalBytesToReceive);
        }

        private void ClientOnDownloadFileCompleted(object s, AsyncCompletedEventArgs e)
        {
            // Falls back to the field when the sender is not a WebClient.
            var client = s as WebClient ?? _client;

            // The handlers are removed and the client is disposed before any early return, so
            // cancelled, failed and successful downloads all release it.
            client.DownloadProgressChanged -= ClientOnDownloadProgressChanged;
            client.DownloadFileCompleted -= ClientOnDownloadFileCompleted;
            client.Dispose();
            _client = null;

            IsDownloading = false;

            if (e.Cancelled)
            {
                return;
            }

            if (e.Error != null)
            {
                IsError = true;
                return;
            }

            // Passes these switches to the downloaded file, then broadcasts a ShutdownMessage.
            Process.Start(_tempPath, "/CLOSEAPPLICATIONS /FORCECLOSEAPPLICATIONS /NOCANCEL");
            MessengerInstance.Send(new ShutdownMessage());
        }
    }
}
