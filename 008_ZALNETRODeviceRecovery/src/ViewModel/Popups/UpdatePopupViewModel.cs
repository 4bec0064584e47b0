/*
 * Implements a tabbed popup step that offers a regular update. On load it reads local release
 * notes and asks the update service for a newer version, and it repeats that check each time the
 * step is entered. DownloadCommand fetches the installer into the temp folder with a WebClient,
 * driving Progress, IsDownloading and IsBusy. On success the completion handler disposes the
 * client, waits half a second, starts the installer and sends a shutdown message. Closing the
 * dialog cancels a running download, and the completion handler then stops without further action.
 */
using ZALNETRO.DeviceRecovery.Messages;
using ZALNETRO.DeviceRecovery.ViewModel.Tabs;
using GalaSoft.MvvmLight.CommandWpf;
using ZALNETRO.MVVM.Infrastructure;
using ZALNETRO.MVVM.Messages;
using ZALNETRO.MVVM.ViewModel;
using ZALNETRO.Updater;
using ZALNETRO.Updater.Models;
using ZALNETRO.Utils;
using MvvmDialogs;
using Ninject;
using Ninject.Extensions.Logging;
using System.Windows;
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

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups
{
    public class UpdatePopupViewModel : TabStepViewModelBase
    {
        private readonly IUpdateService _service;
        private string _nextVersionAvailable;
        private int _progress;
        private ICommand _downloadCommand;
        private WebClient _client;
        /// <summary>
        /// Set by CheckUpdates; DownloadCommand does nothing until a check has produced it.
        /// </summary>
        private VersionInfo _ver;
        private bool _isDownloading;
        private string _tempPath;
        private bool _isError;
        private bool _isDownloadSuccessful;
        private ICommand _onCloseCommand;
        private string _notes;
        public string Notes
        {
            get => _notes;
            set => Set(() => Notes, ref _notes, value);
        }

        public string NextVersionAvailable
        {
            get { return _nextVersionAvailable; }
            set { Set(() => NextVersionAvailable, ref _nextVersionAvailable, value); }
        }

        public int Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }

        public bool IsDownloading
        {
            get { return _isDownloading; }
            set { Set(() => IsDownloading, ref _isDownloading, value); }
        }

        public bool IsError
        {
            get { return _isError; }
            set { Set(() => IsError, ref _isError, value); }
        }

        public bool IsDownloadSuccessful
        {
            get { return _isDownloadSuccessful; }
            set { Set(() => IsDownloadSuccessful, ref _isDownloadSuccessful, value); }
        }

        public ILicenseInfoViewModel LicenseInfoViewModel { get; }

        public ICommand UpdateDialogCloseCommand
        {
            // The close arguments are ignored; closing only cancels a download that is in
            // progress.
            get { return _onCloseCommand ?? (_onCloseCommand = new RelayCommand<DialogClosedEventArgs>(args => { CancelDownload(); })); }
        }

        public ICommand DownloadCommand
        {
            get
            {
                return _downloadCommand ?? (_downloadCommand = new RelayCommand(() =>
                {
                    // No check has produced a version yet, so there is no link to fetch.
                    if (_ver == null)
                    {
                        return;
                    }
                    // Flags are reset before the client exists, so the view shows a fresh download
                    // starting at 0.
                    Progress = 0;
                    IsError = false;
                    IsDownloading = true;
                    IsBusy = true;

                    // Example: a link whose last path segment is setup.exe gives setup.exe in the
                    // user's temp folder, the path RestartSoftware later starts.
                    _tempPath = Path.Combine(Path.GetTempPath(), _ver.DownloadLink.Segments.Last());
                    _client = new WebClient();
                    _client.CachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);
                    _client.Headers.Add("Cache-Control", "no-cache");
                    _client.Encoding = Encoding.UTF8;
                    // ServicePointManager is process-wide, so this limits later connections from
                    // the whole process to TLS 1.1 and 1.2, not only this download.
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                    // Handlers are attached before the download starts; the completion handler
                    // detaches them.
                    _client.DownloadFileCompleted += ClientOnDownloadFileCompleted;
                    _client.DownloadProgressChanged += ClientOnDownloadProgressChanged;
                    _client.DownloadFileAsync(_ver.DownloadLink, _tempPath);
                }));
            }
        }

        private void CancelDownload()
        {
            if (IsDownloading)
            {
                // WebClient.CancelAsync ends through ClientOnDownloadFileCompleted with Cancelled
                // set, and that handler disposes the client.
                _client?.CancelAsync();
            }
        }

        private string NotesFilename = "releaseNotes.rtf";
        public UpdatePopupViewModel(ILogger logger, ILicenseInfoViewModel licenseInfoViewModel, IUpdateService service) : base(logger)
        {
            _service = service;
            LicenseInfoViewModel = licenseInfoViewModel;
            IsDownloading = false;
            IsBusy = false;
        }

        protected override async Task ExecuteOnLoad()
        {
            try
            {
                var notesPath = Path.Combine(
                    FolderUtils.GetCommonFilesFolderForEnigmaRecovery().FullName, NotesFilename);

                // A missing file is raised as an exception so the catch below logs it and shows
                // the fallback text.
                if (!File.Exists(notesPath))
                {
                    throw new Exception(string.Format("Release notes does not exist in {0}",
                        FolderUtils.GetCommonFilesFolderForEnigmaRecovery().FullName));
                }

                var notes = await FileUtils.ReadTextAsync(notesPath);

                Notes = notes;
            }
            catch (Exception e)
            {
                _logger.ErrorException(e.Message, e);
                Notes = "Release notes could not be downloaded...";
            }

            // The version check runs after the notes have been read, on every load.
            await CheckUpdates();
        }

        /// <summary>
        /// The flags are reset first so a re-entered step does not show the state of an earlier
        /// download. Because the method is async void, the caller cannot await the check.
        /// </summary>
        public override async void OnStepEntered(object state)
        {
            IsDownloading = false;
            IsBusy = false;
            IsError = false;
            IsDownloadSuccessful = false;
            await CheckUpdates();
        }

        private async Task CheckUpdates()
        {
            var result = await _service.CheckForUpdatedVersionAsync();
            if (result == null)
            {
                return;
            }
            _ver = new VersionInfo(result.Version, result.DownloadLink);
            NextVersionAvailable = _ver.Version?.ToString();
            // A non-null result with a null Version is treated as already current. The
            // same-version popup is requested and NextVersionAvailable stays null.
            if (_ver.Version == null) //Already on the latest version
            {
                MessengerInstance.Send(new GlobalOpenPopupMessage(GlobalOpenPopupMessage.PopupType.SameVersion
                ));
            }
        }

        private void ClientOnDownloadProgressChanged(object s, DownloadProgressChangedEventArgs e)
        {
            // The cast to decimal keeps the fraction. Example: 2,500 of 10,000 bytes gives 250,000
            // / 10,000 = 25.
            Progress = (int)(100 * (decimal)e.BytesReceived / e.TotalBytesToReceive);
        }

        private async void ClientOnDownloadFileCompleted(object s, AsyncCompletedEventArgs e)
        {
            var client = s as WebClient ?? _client;
            client.DownloadProgressChanged -= ClientOnDownloadProgressChanged;
            client.DownloadFileCompleted -= ClientOnDownloadFileCompleted;
            client.Dispose();
            _client = null;
            IsDownloading = false;
            // A cancelled download stops here once the client has been released.
            if (e.Cancelled)
            {
                return;
            }
            if (e.Error != null)
            {
                IsError = true;
            }

            // IsError is reset at the start of each download, so here it reflects only this
            // download's outcome.
            if (IsError)
            {
                MessengerInstance.Send(new OpenPopupMessage(OpenPopupMessage.PopupType.GeneralExceptionDialog,
                    "An error occured when trying to download latest update", e.Error.Message));
                _logger.ErrorException("An error occured when trying to download latest update", e.Error);
                IsBusy = false;
                IsDownloadSuccessful = false;
                return;
            }

            // Clearing IsBusy and flagging success before the half-second pause lets the view show
            // completion before the installer starts.
            IsBusy = false;
            IsDownloadSuccessful = true;
            await Task.Delay(500);
            RestartSoftware();
        }

        private void RestartSoftware()
        {
            // Starts the downloaded installer with a fixed argument list, then sends the shutdown
            // message.
            Process.Start(_tempPath, "/CLOSEAPPLICATIONS /FORCECLOSEAPPLICATIONS /NOCANCEL /update");
            MessengerInstance.Send(new ShutdownMessage());
        }
        /// <summary>
        /// Order and StepName identify this step to the tab step base class.
        /// </summary>
        public override int Order => 2;
        public override string StepName => "UpdatePopup";
    }
}
