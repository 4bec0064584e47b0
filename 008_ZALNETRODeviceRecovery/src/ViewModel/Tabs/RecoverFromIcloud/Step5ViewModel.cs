/*
 * Runs the step that gets a selected iCloud backup onto disk before scanning. The start command
 * first checks the licence for the backup's device, unless the licence is a trial. It then either
 * reuses a backup already recorded in the manifest or downloads the missing or selected database
 * types. Downloaded files are renamed and moved into an iOS-style backup layout, and the manifest
 * is created or updated. The outcome is reported through messenger messages that lead to the scan,
 * back to the first tab, or to an error popup. Step entry sets the selected backup and resets the
 * re-login flags that a messenger handler sets and the download loop polls.
 */
namespace ZALNETRO.DeviceRecovery.ViewModel.Tabs.RecoverFromIcloud
{
    using ZALNETRO.Apple.Common.Exceptions;
    using ZALNETRO.Apple.Common.EventArgs;
    using ZALNETRO.Apple.Icloud;
    using ZALNETRO.DeviceRecovery.Messages;
    using ZALNETRO.Enums;
    using ZALNETRO.Enums.RecoveryLibWrapper;
    using ZALNETRO.Intercom;
    using ZALNETRO.Infrastructure.Data;
    using ZALNETRO.MVVM.ViewModel;
    using ZALNETRO.Tracking;
    using ZALNETRO.UIComponents.Extensions;
    using ZALNETRO.DeviceLicenseManagement;
    using ZALNETRO.RecoveryLib;
    using ZALNETRO.RecoveryLib.Data;
    using ZALNETRO.MVVM.Messages;
    using ZALNETRO.Utils;
    using Ninject.Extensions.Logging;
    using GalaSoft.MvvmLight.CommandWpf;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using CommonServiceLocator;
    using ZALNETRO.DeviceRecovery.ViewModel.Popups;
    using MvvmDialogs;
    using static ZALNETRO.Apple.Icloud.DeviceDatabaseFileHashnameUtils;

    /// <summary>
    /// The step's view model, holding the licence check, download, file layout and manifest logic
    /// for the chosen backup.
    /// </summary>
    public class Step5ViewModel : StepWithCheckboxesViewModelBase
    {
        #region Fields

        /// <summary>
        /// Takes the ScanDescription on every path that continues to scanning, and has its
        /// ScanTypes reset to the current selection.
        /// </summary>
        private readonly RecoveryStateViewModel _recoveryStateViewModel;

        private readonly LicenseInfoViewModel _licenseInfoViewModel;

        /// <summary>
        /// A second RecoveryStateViewModel, injected separately, that takes the BackupLocation and,
        /// on the reuse paths, the ScanDescription too.
        /// </summary>
        private readonly RecoveryStateViewModel _recoveryState;

        private readonly IManifestProvider _manifestProvider;

        private readonly IIcloudClient _icloudClient;

        private readonly IDialogService _dialogService;

        private readonly IMixPanelAnalyticsApi _mixPanelAnalyticsApi;
        private readonly ILicensing _licensing;
        /// <summary>
        /// Set by the RefreshICloudActionAfterLoginMessage handler and polled by the re-login wait
        /// loop. Reset on step entry.
        /// </summary>
        private bool _reLoginSucceeded;

        /// <summary>
        /// The second exit condition of the re-login wait loop. When true, the download ends as a
        /// step error.
        /// </summary>
        private bool _reLoginPopupClosedVolontarily;

        private bool _isDownloadingStarted;

        private int _progressValue;

        private string _timeLeft;

        private ICommand _downloadCommand;

        private ICommand _navigateBack;

        private string _deviceName;

        /// <summary>
        /// Captured just before the download starts. DownloadProgressUpdated uses it to estimate
        /// the remaining time.
        /// </summary>
        private DateTime _timeStarted;

        /// <summary>
        /// The backup passed in as step state. Every licence, manifest and download call reads its
        /// Udid, SnapshotId, version and download state.
        /// </summary>
        private BackupViewModel _selectedBackupViewModel;

        /// <summary>
        /// Created anew for each download so that OnStepCancelTask can cancel the one in flight.
        /// </summary>
        private CancellationTokenSource _downloadCancellationTokenSource;

        #endregion

        #region Public properties


        public bool IsDownloadingStarted
        {
            get => _isDownloadingStarted;
            set => Set(() => IsDownloadingStarted, ref _isDownloadingStarted, value);
        }

        /// <summary>
        ///     The progress value to move the progress bar
        /// </summary>
        public int ProgressValue
        {
            get => _progressValue;
            set => Set(() => ProgressValue, ref _progressValue, value);
        }

        /// <summary>
        ///     The estimated time left
        /// </summary>
        public string TimeLeft
        {
            get => _timeLeft;
            set => Set(() => TimeLeft, ref _timeLeft, value);
        }
        #endregion

        #region Navigation
        /// <summary>
        /// Cancelling the token makes the running download throw OperationCanceledException, which
        /// is recorded as both cancelled and a step error. The token source is null until the first
        /// download starts, and then nothing is cancelled.
        /// </summary>
        public override Task OnStepCancelTask()
        {
            _downloadCancellationTokenSource?.Cancel();
            return base.OnStepCancelTask();
        }
        /// <summary>
        ///     Navigate to the Previous page
        /// </summary>
        public ICommand NavigateBack =>
            _navigateBack ?? (_navigateBack = new RelayCommand(() =>
            {
                // Clearing completion before stepping back keeps this step from counting as done
                // when the user returns.
                IsStepCompleted = false;
                ParentTab.StepBack();
            }));

        /// <summary>
        /// The command can run only while IsStartScanEnabled holds and IsBusy is false. IsBusy is
        /// set at once, so a second click cannot start a parallel run.
        /// </summary>
        public ICommand StartScanCommand =>
            _downloadCommand ?? (_downloadCommand = new RelayCommand(async () =>
            {
                IsBusy = true;
                // The licence check runs only for a paid licence. In trial,
                // the download starts straight away.
                if (_licenseInfoViewModel.Mode != LicenseMode.Trial)
                {
                    // The shell view model is resolved here only to serve as the owner of the
                    // licence dialogs.
                    var shellViewModel = ServiceLocator.Current.GetInstance<ShellViewModel>();
                    try
                    {
                        // With no Udid there is no device to check, so the command returns quietly
                        // before anything is shown or downloaded.
                        if (string.IsNullOrEmpty(_selectedBackupViewModel?.Udid))
                        {
                            return;
                        }
                        // Licensing calls identify the device by an id derived from the backup's
                        // Udid, not by the raw Udid.
                        var encryptedDeviceId = EncryptedDeviceUserId.Generate(_selectedBackupViewModel.Udid);
                        if (!await _licensing.IsDeviceRegisteredAsync(encryptedDeviceId))
                        {
                            // A device that is already registered skips the prompts and goes
                            // straight on to the download. An unregistered one needs a free slot:
                            // more than zero shows the new-device prompt, and zero shows the
                            // count-exceeded popup.
                            var numberOfDevicesAvailable = await _licensing.GetSlotAvailableNumberAsync();
                            if (numberOfDevicesAvailable > 0)
                            {
                                // For any mode other than Single, Multi or Professional, the
                                // prompt gets a null message.
                                string newDeviceInfo = null;
                                if (_licenseInfoViewModel.Mode == LicenseMode.Single)
                                {
                                    newDeviceInfo = GetLocalizedString("NewDevicePromptPopupMainMessageForSingleLicense");
                                }
                                if (_licenseInfoViewModel.Mode == LicenseMode.Multi ||
                                    _licenseInfoViewModel.Mode == LicenseMode.Professional)
                                {
                                    // The format arguments are the mode's name, its numeric enum
                                    // value and the number of free slots.
                                    newDeviceInfo = string.Format(GetLocalizedString("NewDevicePromptPopupMainMessageForMultiProLicense"),
                                        _licenseInfoViewModel.Mode,
                                        (int)_licenseInfoViewModel.Mode,
                                        numberOfDevicesAvailable);
                                }
                                // The prompt is modal. Only a true dialog result followed by a
                                // successful registration lets the download go on.
                                var newDevicePrompt = new NewDevicePromptPopupViewModel(_logger)
                                {
                                    NewDeviceInfo = newDeviceInfo
                                };
                                var result = await _dialogService.ShowDialogAsync(shellViewModel, newDevicePrompt);
                                //If user has not upgraded yet, do not launch recovery
                                if (result != true || !await _licensing.RegisterDeviceAsync(encryptedDeviceId))
                                {
                                    return;
                                }
                            }
                            else //Devices count exceeded
                            {
                                // This path always ends the command, whatever the user chooses. A
                                // true result only asks, by message, for the licences popup to
                                // open.
                                var result = await _dialogService.ShowDialogAsync(shellViewModel, new DeviceCountExceededPopupViewModel(_logger, _licenseInfoViewModel) );
                                if (result == true)
                                {
                                    MessengerInstance.Send(new GlobalOpenPopupMessage(GlobalOpenPopupMessage.PopupType.LicensesPopup));
                                }
                                return;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        _logger.ErrorException(e.Message, e);
                        return;
                    }
                    finally
                    {
                        // This runs on every exit of the licence block, including each early
                        // return, so the button is re-enabled. Busy is raised again just below
                        // when the download path continues.
                        IsBusy = false;
                    }
                }

                // These two flags choose the outcome in the final block: error popup, the
                // nothing-downloaded path, or the start of the scan. The error case takes
                // precedence.
                var isStepError = false;
                var isNothingDownloaded = false;
                IsBusy = true;
                IsDownloadingStarted = true;
                //Init current recovery state information
                MessengerInstance.Send(new StartDeviceBackupMessage(true, BackupSource.FromCloud, _selectedBackupViewModel.IcloudVersion));
                MessengerInstance.Send(new DownloadOrDeviceBackupProgressMessage(true));
                MessengerInstance.Send(new ShowHideElementMessage(ShowHideElementMessage.ElementType.StartScanBottomBar, false));
                MessengerInstance.Send(new ShowHideElementMessage(ShowHideElementMessage.ElementType.BottomBar, true));
                MessengerInstance.Send(new ShowHideElementMessage(ShowHideElementMessage.ElementType.ScanElementsPreview, true));
                IsProcessing = true;
                ShowProgress = true;
                try
                {
                    // Stays null unless a manifest is found for the backup's Udid and snapshot. It
                    // is reused or replaced further down.
                    ScanDescription scanDescription = null;

                    var scanTypes = new List<string>();

                    DirectoryInfo iOS_like_backup = null, destinationFolder = null;
                    // A fully downloaded backup with a manifest skips the download. Returning here
                    // reaches the outer finally with both flags false, so a StartScanMessage is
                    // sent and scanning starts on the stored backup. If the manifest is missing,
                    // the code falls through to a full download.
                    if (_selectedBackupViewModel.BAckupDownloadState == iCloudDownloadState.Downloaded)
                    {
                        scanDescription = _manifestProvider.GetIcloudBackupManifestByUdidAndSnapshot(_selectedBackupViewModel.Udid, _selectedBackupViewModel.SnapshotId);
                        if (scanDescription != null)
                        {
                            _recoveryStateViewModel.ScanDescription = scanDescription;
                            _recoveryState.ScanDescription = scanDescription;
                            _recoveryStateViewModel.ScanDescription.ScanTypes = GetScanType();
                            _recoveryState.BackupLocation = new DirectoryInfo(scanDescription.BackupLocation);
                            return;
                        }
                    }

                    // For a partial download, only the selected types that the manifest does not
                    // list yet are fetched. For example, if the manifest holds Messages and
                    // Contacts and the user selects Messages and Notes, the list is just Notes.
                    if (_selectedBackupViewModel.BAckupDownloadState == iCloudDownloadState.PartiallyDownloaded)
                    {
                        scanDescription = _manifestProvider.GetIcloudBackupManifestByUdidAndSnapshot(_selectedBackupViewModel.Udid, _selectedBackupViewModel.SnapshotId);
                        if (scanDescription != null)
                        {
                            var scanTypesIncomplete = scanDescription.ScanTypes.GetScanTypes();
                            var scanTypesSelected = GetScanTypeForiCloud();
                            //Only handle cases where we had synchronization issues when these scan types were previously downloaded
                            foreach (var scanTypeSelected in scanTypesSelected)
                            {
                                try
                                {
                                    // A name that cannot be mapped back to a ScanType throws, and
                                    // the empty catch then leaves that type out of the download
                                    // list.
                                    var scanType = GetReversedScanTypeFromString(scanTypeSelected);
                                    if (!scanTypesIncomplete.Any(x => x == scanType))
                                    {
                                        scanTypes.Add(GetScanTypeStringFromEnum(scanType));
                                    }
                                }
                                catch { }
                            }
                            // If every selected type is already present, nothing is downloaded.
                            // The code goes to scanning on the existing folder, as in the fully
                            // downloaded case.
                            if (scanTypes.Count == 0)
                            {
                                _logger.Info("Nothing to download as selected scan types was/were previously downloaded, go to next step");
                                _recoveryStateViewModel.ScanDescription = scanDescription;
                                _recoveryState.ScanDescription = scanDescription;
                                _recoveryStateViewModel.ScanDescription.ScanTypes = GetScanType();
                                _recoveryState.BackupLocation = new DirectoryInfo(scanDescription.BackupLocation);
                                return;
                            }
                            // New files are added into the earlier backup folder instead of a
                            // fresh one.
                            destinationFolder = new DirectoryInfo(scanDescription.BackupLocation);
                        }
                    }
                    // No earlier folder to add to (a partial download without a manifest too):
                    // a full download.
                    if (destinationFolder == null)
                    {
                        // A full download fetches every selected database type into a new random
                        // temp folder.
                        scanTypes = GetScanTypeForiCloud().ToList();
                        destinationFolder = FolderUtils.GetRandomTempFolder();
                    }
                    // The timer is read in the inner finally, so elapsed time is reported for
                    // success, failure and cancellation alike.
                    var stopWatch = ServiceLocator.Current.GetInstance<IMeasureTimePerformance>();
                    stopWatch.Init();
                    stopWatch.Start();

                    var isCompletedSuccessfully = false;
                    var isScanCancelled = false;
                    MessengerInstance.Send(new ShowHideElementMessage(ShowHideElementMessage.ElementType.TabItems, false));
                    // ScanId is later parsed from this folder's name with new Guid, so the name
                    // must be the text of a GUID.
                    var scanRoot = GetNewScanRoot();
                    // The handler is removed in the inner finally so that handlers do not pile up
                    // across repeated runs.
                    _icloudClient.DownloadIcloudBackupProgressUpdated += DownloadProgressUpdated;
                    _timeStarted = DateTime.Now;
                    try
                    {
                        _downloadCancellationTokenSource = new CancellationTokenSource();
                        _logger.Info($"Download iCloud snapshot started, snapshot id is {_selectedBackupViewModel.SnapshotId} for device udid {_selectedBackupViewModel.Udid}, size is {_selectedBackupViewModel.Size}");
                        _logger.Info($"Selected scan types for iCloud : {GetScanTypeForiCloud()}");
                        // The result pairs a status (nullable Success, Error, Message) with the
                        // list of downloaded files. A null Success is treated as failure below.
                        var result = await _icloudClient.DownloadBackupAsync(_icloudClient.LoginDetails?.AppleId,
                            _selectedBackupViewModel.Udid, _selectedBackupViewModel.SnapshotId, scanTypes.ToArray(),
                            _downloadCancellationTokenSource.Token, destinationFolder);
                        // A locked account opens the login popup, then the code retries the
                        // download once with the same types, folder and token.
                        if (result.Item1.Success != null && !(bool)result.Item1.Success && result.Item1.Error == "account-locked")
                        {
                            MessengerInstance.Send(new OpenPopupMessage(OpenPopupMessage.PopupType.ICloudLoginPopup));
                            // Waits in one-second steps until the login message handler sets one
                            // of the two flags. Both flags are cleared on step entry, so a result
                            // from an earlier login cannot end this wait.
                            while (!_reLoginSucceeded && !_reLoginPopupClosedVolontarily)
                            {
                                await Task.Delay(1000);
                            }
                            //Exit
                            if (_reLoginPopupClosedVolontarily)
                            {
                                // Closing the login popup without logging in ends the step as an
                                // error. The return passes through both finally blocks, and the
                                // outer one shows the error popup.
                                isStepError = true;
                                return;
                            }
                            result = await _icloudClient.DownloadBackupAsync(_icloudClient.LoginDetails?.AppleId,
                                _selectedBackupViewModel.Udid, _selectedBackupViewModel.SnapshotId, scanTypes.ToArray(),
                                _downloadCancellationTokenSource.Token, destinationFolder);
                        }
                        if (result.Item1.Success != null && result.Item1.Success.Value)
                        {
                            // Success with an empty file list means the selected data is not in
                            // the backup. The outer finally then reports a completed scan and goes
                            // back to the first tab, without an error.
                            if (result.Item2.Count == 0)
                            {
                                _logger.Info("backup has not been downloaded,  it is not due to an error, the app type just does not exist in user backup");
                                isNothingDownloaded = true;
                                return;
                            }
                            await _mixPanelAnalyticsApi.PublishiCloudbackupDownloadEvent(true, null);
                            _logger.Info($"Number of files downloaded : {result.Item2.Count}");

                            // The parsed version picks the file layout below: iOS 10 and later
                            // nest files by hash prefix, and earlier versions keep them flat.
                            Version.TryParse(_selectedBackupViewModel.IcloudVersion, out var deviceOsVersion);
                            // A fresh download gets its backup root as a subfolder named by the
                            // Udid. In the other states, the destination folder itself is the
                            // root.
                            if (_selectedBackupViewModel.BAckupDownloadState == iCloudDownloadState.NotDownloaded)
                            {
                                _logger.Info($"Create an ios-like backup structure for iOS version : {deviceOsVersion.Major}");
                                //Create ios like consistent backup structure

                                iOS_like_backup = Directory.CreateDirectory(Path.Combine(destinationFolder.FullName, _selectedBackupViewModel.Udid));
                            }
                            else
                            {
                                iOS_like_backup = new DirectoryInfo(destinationFolder.FullName);
                            }

                            // Each known database file name is mapped to its scan type, and from
                            // that to the hashed name it has inside a device backup for this iOS
                            // version. The file is then renamed into place.
                            result.Item2.ForEach(x =>
                            {
                                string hashName = null;

                                if (x.Filename == "sms.db")
                                {
                                    LookupDatabaseName(ScanType.Messages, deviceOsVersion, out hashName);
                                }
                                if (x.Filename == "AddressBook.sqlitedb")
                                {
                                    LookupDatabaseName(ScanType.Contacts, deviceOsVersion, out hashName);
                                }
                                if (x.Filename == "Calendar.sqlitedb")
                                {
                                    LookupDatabaseName(ScanType.Calendar, deviceOsVersion, out hashName);
                                }
                                if (x.Filename == "CallHistory.storedata")
                                {
                                    LookupDatabaseName(ScanType.CallHistory, deviceOsVersion, out hashName);
                                }
                                if (x.Filename == "notes.sqlite")
                                {
                                    LookupDatabaseName(ScanType.Notes, deviceOsVersion, out hashName);
                                }
                                if (x.Filename == "ChatStorage.sqlite")
                                {
                                    LookupDatabaseName(ScanType.WhatsApp, deviceOsVersion, out hashName);
                                }

                                if (x.Filename == "Contacts.data")
                                {
                                    LookupDatabaseName(ScanType.Kik, deviceOsVersion, out hashName);
                                }

                                if (hashName != null)
                                {
                                    // For iOS 10 and later, a file goes into a subfolder named by
                                    // the first two characters of its hash name. For example, a
                                    // hash name starting "ab12" ends up as ab/ab12… under the
                                    // backup root.
                                    if (deviceOsVersion.Major >= 10)
                                    {
                                        DirectoryInfo subFolderInfo = null;
                                        var firstTwoChars = new string(hashName.Take(2).ToArray());
                                        var subFolder = Path.Combine(iOS_like_backup.FullName, firstTwoChars);
                                        // The subfolder may already exist from another file with
                                        // the same prefix or from an earlier partial download, so
                                        // it is reused rather than created again.
                                        if (Directory.Exists(subFolder))
                                        {
                                            subFolderInfo = new DirectoryInfo(subFolder);
                                        }
                                        else
                                        {
                                            subFolderInfo = Directory.CreateDirectory(Path.Combine(iOS_like_backup.FullName, firstTwoChars));
                                        }

                                        File.Move(Path.Combine(destinationFolder.FullName, x.Filename), Path.Combine(subFolderInfo.FullName, hashName));
                                    }
                                    else if ((deviceOsVersion.Major < 10))
                                    {
                                        // Before iOS 10, hash-named files sit directly in the
                                        // backup root.
                                        File.Move(Path.Combine(destinationFolder.FullName, x.Filename), Path.Combine(iOS_like_backup.FullName, hashName));
                                    }
                                }
                                else
                                {
                                    // Files whose names are not listed above, or whose lookup
                                    // gives no name, are left where they were downloaded and are
                                    // not moved.
                                    _logger.Info($"This file will not be processed as a hash name can't be determined for this iOS version, name : {x.Filename}, iOS version : {deviceOsVersion.Major}");
                                }
                            });
                            if (_selectedBackupViewModel.BAckupDownloadState == iCloudDownloadState.PartiallyDownloaded)
                            {
                                // Merges the flags into the existing manifest. Types already
                                // downloaded are kept and the newly selected ones are added. For
                                // example, Messages|Contacts plus a Notes selection becomes
                                // Messages|Contacts|Notes. ScanType.All is never OR'd in this way.
                                var scanTypesDownloaded = scanDescription.ScanTypes.GetScanTypes();
                                var currentSelectedScanTypes = GetScanType().GetScanTypes();

                                // Whenever Messages or CallHistory is selected, Contacts is added
                                // to the stored flags as well.
                                if (currentSelectedScanTypes.Any(x => ( x == ScanType.CallHistory || x == ScanType.Messages) && x != ScanType.Contacts))
                                {
                                    scanDescription.ScanTypes |= ScanType.Contacts;
                                }

                                currentSelectedScanTypes.Where(p => p != ScanType.All)
                                        .Concat(scanTypesDownloaded.Where(p => p != ScanType.All &&
                                        !currentSelectedScanTypes.Any(x => x == p))).ToList()
                                        .ForEach(x => scanDescription.ScanTypes |= x);

                                _manifestProvider.UpdateManifest(ManifestProvider.ScanType.Cloud, scanDescription);
                            }
                            else
                            {
                                // A fresh download writes a new manifest from the current
                                // selection. For example, selecting only Messages stores
                                // Messages|Contacts.
                                var scanTypes1 = GetScanType();
                                if (scanTypes1.GetScanTypes().Any(x => (x == ScanType.CallHistory || x == ScanType.Messages) && x != ScanType.Contacts))
                                {
                                    scanTypes1 |= ScanType.Contacts;
                                }
                                scanDescription = new ScanDescription
                                {
                                    BackupSource = BackupSource.FromCloud,
                                    DeviceType = DeviceType.Other,
                                    ScanId = new Guid(scanRoot.Name),

                                    DeviceName = _selectedBackupViewModel.Name,
                                    DeviceModel = !string.IsNullOrEmpty(_selectedBackupViewModel.Model) ? _selectedBackupViewModel.Model : DeviceType.Other.ToString(),
                                    DeviceOs = DeviceOS.iOS,
                                    DeviceOsVersion = _selectedBackupViewModel.IcloudVersion,
                                    BackupLocation = iOS_like_backup.FullName,
                                    Size = _selectedBackupViewModel.Size,
                                    DeviceId = _selectedBackupViewModel.Udid,
                                    ScanTime = DateTime.Now,
                                    BackupTime = _selectedBackupViewModel.Date,
                                    SnapshotId = _selectedBackupViewModel.SnapshotId,
                                    ScanTypes = scanTypes1
                                };

                                // A new cloud manifest is added here, while the partial path above
                                // updates the existing one instead.
                                await _manifestProvider.AddCloudBackupManifestAsync(scanDescription);
                            }

                            // Both branches record the saved scan together with the folder the
                            // files were downloaded into.
                            await _manifestProvider.AddSavedScanForiCloudAsync(scanDescription, destinationFolder);

                            _recoveryStateViewModel.ScanDescription = scanDescription;
                            // After the manifest is saved, ScanTypes on the recovery state is
                            // narrowed to the current selection, not the merged flags.
                            _recoveryStateViewModel.ScanDescription.ScanTypes = GetScanType();
                            _recoveryState.BackupLocation = iOS_like_backup;
                            isCompletedSuccessfully = true;
                            _logger.Info("Going to the scan step...");
                        }
                        else
                        {
                            // A failed or null Success lands here. The status error goes to
                            // analytics, and the step is marked as failed.
                            await _mixPanelAnalyticsApi.PublishiCloudbackupDownloadEvent(false, result.Item1?.Error);
                            _logger.Info("Download iCloud snapshot task processing failed");
                            _logger.Info($"Download iCloud snapshot Message : {result.Item1?.Message}");
                            _logger.Info($"Download iCloud snapshot Error : {result.Item1?.Error}");
                            isStepError = true;
                        }
                    }
                    catch (OperationCanceledException ex)
                    {
                        // This is where a cancellation from OnStepCancelTask ends up. It counts as
                        // cancelled for the status event and as an error, so the error popup still
                        // appears.
                        await _mixPanelAnalyticsApi.PublishiCloudbackupDownloadEvent(false, ex.Message);
                        _logger.Info("iCloud download cancelled by user.");
                        isScanCancelled = true;
                        isStepError = true;
                    }
                    catch (BackupClientException ex)
                    {
                        // A BackupClientException is reported and logged separately from other
                        // errors, and it also fails the step.
                        await _mixPanelAnalyticsApi.PublishiCloudbackupDownloadEvent(false, ex.Message);
                        _logger.Info("iCloud download backup failed - not a backup.");
                        isStepError = true;
                    }
                    catch (Exception ex)
                    {
                        await _mixPanelAnalyticsApi.PublishiCloudbackupDownloadEvent(false, ex.Message);
                        _logger.InfoException(ex.Message, ex);
                        isStepError = true;
                    }
                    finally
                    {
                        // This runs on every exit from the download, including the returns in the
                        // re-login and nothing-downloaded paths.
                        _icloudClient.DownloadIcloudBackupProgressUpdated -= DownloadProgressUpdated;
                        string fileSize = null;
                        stopWatch.Stop();
                        // The size sent with the status event is taken from _recoveryState's
                        // ScanDescription, and stays null when that has none.
                        if (_recoveryState.ScanDescription != null)
                        {
                            fileSize = FormatUtils.FormatFileSize(_recoveryState.ScanDescription.Size);
                        }

                        await MixPanelAnalyticsApi.PublishIcloudBackupStatus(isCompletedSuccessfully, isScanCancelled,
                            stopWatch.GetElapsedTime(), fileSize);

                        IsBusy = false;
                    }
                }
                catch (Exception ex)
                {
                    await _mixPanelAnalyticsApi.PublishiCloudbackupDownloadEvent(false, ex.Message);
                    _logger.InfoException(ex.Message, ex);
                    isStepError = true;
                }
                finally
                {
                    // Sends exactly one of three outcomes. An error shows the popup and goes back
                    // to the first tab. Nothing downloaded reports a completed scan and goes back.
                    // Anything else, including the reuse paths that returned early, starts the
                    // scan.
                    var shellViewModel = ServiceLocator.Current.GetInstance<ShellViewModel>();
                    IsProcessing = false;
                    ShowProgress = false;
                    MessengerInstance.Send(new DownloadOrDeviceBackupProgressMessage(false));
                    if (isStepError)
                    {
                        IsStepError = true;
                        MessengerInstance.Send(new ScanCompletedMessage(false, false));
                        MessengerInstance.Send(new OpenPopupMessage(OpenPopupMessage.PopupType.GeneralExceptionDialog, GetLocalizedString("RecoverFromIcloudCouldNotDownloadTitle"),
                            GetLocalizedString("RecoverFromIcloudCouldNotDownloadMessage")));
                        shellViewModel.GoToFirstTab();
                    }
                    else if (isNothingDownloaded)
                    {
                        MessengerInstance.Send(new ScanCompletedMessage(true, false));
                        shellViewModel.GoToFirstTab();
                    }
                    else
                    {
                        MessengerInstance.Send(new StartScanMessage(true));
                    }

                    IsBusy = false;
                }
            }, () => IsStartScanEnabled && !IsBusy));

        #endregion

        /// <summary>
        /// Null when no iCloud client was injected.
        /// </summary>
        public LoginPasswordDetails LoginDetails => _icloudClient?.LoginDetails;

        /// <summary>
        /// The progress value is truncated to an integer, so 42.7 shows as 42. A zero time estimate
        /// clears TimeLeft instead of showing a zero duration.
        /// </summary>
        private void DownloadProgressUpdated(object sender, DownloadICloudProgressUpdatedEventArgs progressUpdatedEventArgs)
        {
            ProgressValue = (int)progressUpdatedEventArgs.Progress;
            TaskProcessingPercentage = ProgressValue;
            var timeEstimated = TimeUtils.EstimateProgressFinish(progressUpdatedEventArgs.Progress, _timeStarted);
            TimeLeft = timeEstimated != TimeSpan.Zero ? FormatUtils.FormatTimeSpan(timeEstimated) : string.Empty;
        }

        public string DeviceName
        {
            get => _deviceName;
            set => Set(() => DeviceName, ref _deviceName, value);
        }

        /// <summary>
        /// Only the first base constructor argument and the dependencies assigned below are used.
        /// The intercom API parameter is not stored.
        /// </summary>
        public Step5ViewModel(ILogger logger,
            RecoveryStateViewModel recoveryStateViewModel,
            RecoveryStateViewModel recoveryState,
            IManifestProvider manifestProvider,
            IMixPanelAnalyticsApi mixPanelAnalyticsApi,
            IDialogService dialogService,
            LicenseInfoViewModel licenseInfoViewModel,
            IIcloudClient icloudClient,
            IIntercomAnalyticsApi intercomAnalyticsApi,
            ILicensing licensing)
            : base(logger, mixPanelAnalyticsApi)
        {
            _recoveryStateViewModel = recoveryStateViewModel;
            _recoveryState = recoveryState;
            _manifestProvider = manifestProvider;
            _dialogService = dialogService;
            _licenseInfoViewModel = licenseInfoViewModel;
            _icloudClient = icloudClient;
            _mixPanelAnalyticsApi = mixPanelAnalyticsApi;
            _licensing = licensing;
            IsStepVisible = false;
            ResetStepStatus();
            // This handler is the only place in the class that sets the re-login flags, and the
            // download's wait loop depends on it.
            MessengerInstance.Register<RefreshICloudActionAfterLoginMessage>(this, m =>
            {
                _reLoginSucceeded = m.HasLoginSucceeded;
                _reLoginPopupClosedVolontarily = m.HasClosedLoginPopupVolontarily;
            });
        }

        /// <summary>
        /// Fixed key that identifies this step.
        /// </summary>
        public override string StepName => "RecoverFromICloudStep5";

        /// <summary>The selected types iCloud serves as databases, by their download names.</summary>
        private IEnumerable<string> GetScanTypeForiCloud() => GetScanType().GetScanTypes()
            .Where(t => new[] { ScanType.Messages, ScanType.CallHistory, ScanType.Contacts, ScanType.Notes, ScanType.Calendar, ScanType.WhatsApp, ScanType.Kik, ScanType.Viber }.Contains(t))
            .Select(GetScanTypeStringFromEnum);

        /// <summary>A new scan's folder, named by its id.</summary>
        private static DirectoryInfo GetNewScanRoot() => FolderUtils.GetScanFolderForEnigmaRecovery(Guid.NewGuid());

        /// <summary>
        /// Returns null instead of throwing if the localized title cannot be loaded.
        /// </summary>
        public override string StepTitle
        {
            get
            {
                try
                {
                    return GetLocalizedString("DownloadingTitle");
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// The step state must be a BackupViewModel, or the cast throws. A null state keeps the
        /// backup selected earlier. The download fields are reset after the base call, so a new run
        /// starts at zero progress with cleared re-login flags.
        /// </summary>
        public override void OnStepEntered(object state)
        {
            ResetStepStatus();
            ModifyOrderDynamically();
            EnsurePreviousStepsAreCompleted();
            MessengerInstance.Send(new ShowHideElementMessage(ShowHideElementMessage.ElementType.Steps, true));
            MessengerInstance.Send(new ShowHideElementMessage(ShowHideElementMessage.ElementType.StartScanBottomBar, true));
            MessengerInstance.Send(new ShowHideElementMessage(ShowHideElementMessage.ElementType.BottomBar, false));
            base.OnStepEntered(state);

            if (state != null)
            {
                _selectedBackupViewModel = (BackupViewModel)state;
                DeviceName = _selectedBackupViewModel.Name;
            }

            IsDownloadingStarted = false;
            TimeLeft = string.Empty;
            ProgressValue = 0;
            IsBusy = false;
            // Clearing both flags keeps an earlier login result from ending the next re-login wait
            // at once.
            _reLoginSucceeded = false;
            _reLoginPopupClosedVolontarily = false;
        }
    }
}
