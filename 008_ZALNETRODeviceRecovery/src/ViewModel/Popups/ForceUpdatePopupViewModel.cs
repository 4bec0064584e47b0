/*
 * On load, asks the update service for an emergency version and stops if there is none. If one
 * exists, it shows release notes read from a local rtf file and at once starts downloading the
 * installer into the temp folder with a WebClient, reporting progress through bindable flags. The
 * completion handler releases the client and records success or error. Closing the popup cancels a
 * running download and runs the installer if the download succeeded. It then sends a shutdown
 * message.
 */
using GalaSoft.MvvmLight.CommandWpf;
using ZALNETRO.MVVM.Infrastructure;
using ZALNETRO.MVVM.Messages;
using ZALNETRO.MVVM.ViewModel;
using ZALNETRO.Updater;
using ZALNETRO.Updater.Models;
using ZALNETRO.Utils;
using Ninject.Extensions.Logging;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using ZALNETRO.DeviceRecovery.Messages;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups
{
    public class ForceUpdatePopupViewModel : CommonDialogViewModel, IClosing
    {
        private readonly IUpdateService _service;
        private string _nextVersionAvailable;
        private int _progress;
        private ICommand _restartCommand;
        /// <summary>
        /// Exists only between the start of a download and the completion handler, which disposes
        /// it and sets it back to null.
        /// </summary>
        private WebClient _client;
        private VersionInfo _ver;
        private bool _isDownloading;
        /// <summary>
        /// Path of the downloaded installer, named after the last segment of the download link;
        /// RestartSoftware starts this file.
        /// </summary>
        private string _tempPath;
        private bool _isError;
        private bool _isDownloadSuccessful;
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

        public ICommand RestartCommand
        {
            get { return _restartCommand ?? (_restartCommand = new RelayCommand(RestartSoftware)); }
        }

        /// <summary>
        /// File name looked up in the common files folder; its text becomes Notes.
        /// </summary>
        private string NotesFilename = "emergencyReleaseNotes.rtf";
        public ForceUpdatePopupViewModel(ILogger logger, ILicenseInfoViewModel licenseInfoViewModel, IUpdateService service) : base(logger)
        {
            _service = service;
            LicenseInfoViewModel = licenseInfoViewModel;
        }

        protected override async Task ExecuteOnLoad()
        {
            // Both flags are reset before the check so that a later load starts from a clean
            // state.
            IsDownloadSuccessful = false;
            IsError = false;
            var result = await _service.CheckForEmergencyVersionAsync();
            // No emergency version: the popup keeps no notes, no version and starts no download.
            if (result == null)
            {
                return;
            }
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

            // The version and link are kept in _ver so that the displayed version, the temp path
            // and the download all come from the same result.
            _ver = new VersionInfo(result.Version, result.DownloadLink);
            NextVersionAvailable = _ver.Version.ToString();


            IsDownloading = true;
            Progress = 0;

            // Example: a link ending in /files/setup.exe gives setup.exe inside the user's temp
            // folder.
            _tempPath = Path.Combine(Path.GetTempPath(), _ver.DownloadLink.Segments.Last());
            try
            {
                _client = new WebClient();
                // The no-cache policy and the Cache-Control header both request a fresh copy
                // rather than a cached one.
                _client.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.NoCacheNoStore);
                _client.Headers.Add("Cache-Control", "no-cache");
                _client.Encoding = Encoding.UTF8;
                // Handlers are attached before DownloadFileAsync starts, so no progress or
                // completion event is missed; the completion handler detaches them again.
                _client.DownloadFileCompleted += ClientOnDownloadFileCompleted;
                _client.DownloadProgressChanged += ClientOnDownloadProgressChanged;
                _client.DownloadFileAsync(_ver.DownloadLink, _tempPath);
            }
            catch (Exception)
            {
            }
        }

        private void ClientOnDownloadProgressChanged(object s, DownloadProgressChangedEventArgs e)
        {
            // The cast to decimal keeps the fraction. Example: 2,500 of 10,000 bytes gives 100 *
            // 2,500 = 250,000, divided by 10,000 = 25.
            Progress = (int)(100 * (decimal)e.BytesReceived / e.TotalBytesToReceive);
        }

        private void ClientOnDownloadFileCompleted(object s, AsyncCompletedEventArgs e)
        {
            // Uses the field when the sender is not a WebClient.
            var client = s as WebClient ?? _client;
            client.DownloadProgressChanged -= ClientOnDownloadProgressChanged;
            client.DownloadFileCompleted -= ClientOnDownloadFileCompleted;
            client.Dispose();
            _client = null;
            IsDownloading = false;
            // A download cancelled from OnClosing stops here, with IsDownloading false and neither
            // the error nor the success flag set.
            if (e.Cancelled)
            {
                return;
            }
            if (e.Error != null)
            {
                IsError = true;
            }

            // IsError was reset on load, so here it reflects only this download's outcome.
            if (IsError)
            {
                
                MessengerInstance.Send(new OpenPopupMessage(OpenPopupMessage.PopupType.GeneralExceptionDialog,
                    "An error occured when trying to download emergency update", e.Error.Message));
                _logger.ErrorException("An error occured when trying to download emergency update", e.Error);
                IsBusy = false;
                IsDownloadSuccessful = false;
                return;
            }

            // OnClosing checks this flag before starting the installer.
            IsDownloadSuccessful = true;
        }

        private void RestartSoftware()
        {
            // Starts the downloaded file with a fixed argument, then sends the shutdown message.
            Process.Start(_tempPath, "/update");
            MessengerInstance.Send(new ShutdownMessage());
        }

        /// <summary>
        /// Returns true on every path and always sends a shutdown message, so closing this popup
        /// ends the application whether or not an installer was started.
        /// </summary>
        public bool OnClosing()
        {
            if (IsDownloading)
            {
                _client.CancelAsync();
            }

            if (IsDownloadSuccessful)
            {
                RestartSoftware();
            }
            MessengerInstance.Send(new ShutdownMessage());
            return true;
        }
    }
}
