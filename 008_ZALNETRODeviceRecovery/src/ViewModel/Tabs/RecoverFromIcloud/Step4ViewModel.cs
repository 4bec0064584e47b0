/*
 * Lists the iCloud backups of the logged-in Apple ID so the user can pick one to recover from. On
 * entry the step creates a cancellation source and calls PopulateBackupsList, which fetches backup
 * info, matches each entry against local manifests to derive a download state, and fills
 * BackupsList newest first with the first item selected. Log-out and delete open popups through
 * the messenger and poll for the answer, which arrives as a message registered in the constructor.
 * NextCommand forwards the selected BackupViewModel to the parent tab as the next step's state.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using CommonServiceLocator;
using GalaSoft.MvvmLight.CommandWpf;
using ZALNETRO.Apple.Common;
using ZALNETRO.Apple.Common.Exceptions;
using ZALNETRO.Apple.Icloud;
using ZALNETRO.AppleDevice.Device;
using ZALNETRO.DeviceRecovery.Messages;
using ZALNETRO.Enums;
using ZALNETRO.Enums.RecoveryLibWrapper;
using ZALNETRO.MVVM.Messages;
using ZALNETRO.MVVM.ViewModel;
using ZALNETRO.RecoveryLib;
using ZALNETRO.RecoveryLib.Data;
using ZALNETRO.Tracking;
using MvvmDialogs;
using Ninject.Extensions.Logging;

namespace ZALNETRO.DeviceRecovery.ViewModel.Tabs.RecoverFromIcloud
{
    /// <summary>
    /// Row data for one backup. Only Size raises change notifications through Set; the other
    /// properties are plain auto-properties filled once at creation.
    /// </summary>
    public class BackupViewModel : CommonViewModel
    {
        private ulong _size;

        public BackupViewModel(ILogger logger)
            : base(logger)
        {
        }

        public string Name { get; set; }
        public string Model { get; set; }

        public ulong Size
        {
            get => _size;
            set => Set(() => Size, ref _size, value);
        }

        public DateTime Date { get; set; }
        public iCloudDownloadState BAckupDownloadState { get; set; }
        public string Udid { get; set; }

        public string SnapshotId { get; set; }

        public string IcloudVersion { get; set; }
        public Guid ScanGuid { get; set; }
        public bool IsEncrypted { get; set; }
    }

    public class Step4ViewModel : TabStepViewModelBase
    {
        #region Fields

        private readonly IAppleDeviceManager _appleDeviceManager;
        private readonly IManifestProvider _manifestProvider;
        private readonly IDialogService _dialogService;
        private readonly IIcloudClient _iCloudClient;
        private readonly IMixPanelAnalyticsApi _mixPanelAnalyticsApi;

        private ICommand _logOutCommand;
        private ICommand _deleteBackupCommand;
        private ICommand _nextCommand;
        private bool _isLoadingBackups;
        private BackupViewModel _selectedBackup;
        /// <summary>
        /// Replaced on every step entry; its token bounds the backup-list request, and
        /// LogOutCommand cancels it.
        /// </summary>
        private CancellationTokenSource _cancellationToken;
        /// <summary>
        /// Drives the ConfirmLogout polling together with _logoutDialogResult, which the
        /// LogOutFromICloudMessage handler fills.
        /// </summary>
        private bool _logout;
        private bool? _logoutDialogResult;
        /// <summary>
        /// Same pair as above, but for ConfirmDelete and the DeleteIcloudBackupMessage answer.
        /// </summary>
        private bool _confirmDelete;
        private bool? _confirmDeleteDialogResult;

        #endregion

        #region ICommand Properties

        public ICommand LogOutCommand
        {
            get
            {
                return _logOutCommand ?? (_logOutCommand = new RelayCommand(async () =>
                {
                    var confirmLogoutResult = await ConfirmLogout();

                    // Only after confirmation does it cancel any running fetch, clear the stored
                    // password and return to the first tab.
                    if (confirmLogoutResult)
                    {
                        _cancellationToken?.Cancel();

                        if (_iCloudClient.LoginDetails != null)
                        {
                            _iCloudClient.LoginDetails.Password = null;
                        }

                        ServiceLocator.Current.GetInstance<ShellViewModel>().GoToFirstTab();
                    }
                }));
            }
        }

        public ICommand DeleteBackupCommand
        {
            get
            {
                // The backup arrives as the command parameter and is deleted only after
                // confirmation; afterwards the list is fetched again under IsProcessing. Any
                // exception, including one from the delete call, is logged and swallowed, so
                // nothing escapes the async lambda.
                return _deleteBackupCommand ?? (_deleteBackupCommand = new RelayCommand<BackupViewModel>(async (backup) =>
                {
                    try
                    {
                        var confirmDeleteResult = await ConfirmDelete();

                        if (confirmDeleteResult)
                        {
                            //Delete backup
                            await _manifestProvider.DeleteCloudBackupAsync(backup.SnapshotId);

                            IsProcessing = true;
                            try
                            {
                                //Refresh backups list
                                await PopulateBackupsList();
                            }
                            finally
                            {
                                IsProcessing = false;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        _logger.ErrorException("Deleting backup command failed", e);
                    }
                }));
            }
        }

        /// <summary>
        /// Enabled only while a backup is selected; that BackupViewModel becomes the state object
        /// passed to StepForward.
        /// </summary>
        public ICommand NextCommand => _nextCommand ?? (_nextCommand = new RelayCommand(() => { ParentTab.StepForward(SelectedBackup); }, () => SelectedBackup != null));

        #endregion

        #region Private Methods

        /// <summary>
        /// Opens the log-out popup, then checks every 2 seconds whether the message handler has
        /// stored an answer. The loop ends once _logoutDialogResult is non-null, with no timeout,
        /// and the method returns that answer; for example, false keeps the user logged in.
        /// </summary>
        private async Task<bool> ConfirmLogout()
        {
            _logout = false;
            _logoutDialogResult = null;

            MessengerInstance.Send(new OpenPopupMessage(OpenPopupMessage.PopupType.LogOutFromIcloudDialog));

            while (true)
            {
                if (_logout)
                {
                    break;
                }

                await Task.Delay(2000);
                _logout = _logoutDialogResult != null;
            }

            return _logoutDialogResult == null || _logoutDialogResult.Value;
        }

        /// <summary>
        /// Uses the same polling as ConfirmLogout, through a GlobalOpenPopupMessage. Resetting both
        /// fields first keeps an answer from an earlier dialog from ending the wait at once.
        /// </summary>
        private async Task<bool> ConfirmDelete()
        {
            _confirmDelete = false;
            _confirmDeleteDialogResult = null;

            MessengerInstance.Send(new GlobalOpenPopupMessage(GlobalOpenPopupMessage.PopupType.DeleteIcloudBackupDialog));

            while (true)
            {
                if (_confirmDelete)
                {
                    break;
                }

                await Task.Delay(2000);
                _confirmDelete = _confirmDeleteDialogResult != null;
            }

            return _confirmDeleteDialogResult == null || _confirmDeleteDialogResult.Value;
        }

        #endregion

        #region Public Properties

        public LoginPasswordDetails LoginDetails => _iCloudClient?.LoginDetails;

        public bool IsLoadingBackups
        {
            get => _isLoadingBackups;
            set => Set(() => IsLoadingBackups, ref _isLoadingBackups, value);
        }

        public ObservableCollection<BackupViewModel> BackupsList { get; set; }

        public BackupViewModel SelectedBackup
        {
            get => _selectedBackup;
            set => Set(() => SelectedBackup, ref _selectedBackup, value);
        }

        #endregion

        #region Public Methods

        public Step4ViewModel(ILogger logger, IAppleDeviceManager appleDeviceManager, IDialogService dialogService, IManifestProvider manifestProvider, IIcloudClient iCloudClient, IMixPanelAnalyticsApi mixPanelAnalyticsApi)
            : base(logger)
        {
            _appleDeviceManager = appleDeviceManager;
            _manifestProvider = manifestProvider;
            _dialogService = dialogService;
            _iCloudClient = iCloudClient;
            _mixPanelAnalyticsApi = mixPanelAnalyticsApi;

            BackupsList = new ObservableCollection<BackupViewModel>();

            IsStepVisible = false;

            ResetStepStatus();

            // The handlers only store the popup answers; the confirm methods pick them up on their
            // next 2-second poll.
            MessengerInstance.Register<LogOutFromICloudMessage>(this, (m) =>
            {
                _logoutDialogResult = m.MustLogout;
            });

            MessengerInstance.Register<DeleteIcloudBackupMessage>(this, (m) =>
            {
                _confirmDeleteDialogResult = m.DeleteIcloudBackup;
            });
        }

        /// <summary>
        /// As an async void override it cannot be awaited by the caller. IsProcessing therefore
        /// stays true until PopulateBackupsList finishes, even when that method returns early after
        /// a successful load.
        /// </summary>
        public override async void OnStepEntered(object state)
        {
            ResetStepStatus();

            ModifyOrderDynamically();

            EnsurePreviousStepsAreCompleted();

            IsProcessing = true;
            {
                MessengerInstance.Send(new ShowHideElementMessage(ShowHideElementMessage.ElementType.StartScanBottomBar, true));

                base.OnStepEntered(state);

                // A new source must exist before the fetch, because a source cancelled by an
                // earlier log-out would hand PopulateBackupsList an already-cancelled token.
                _cancellationToken = new CancellationTokenSource();

                await PopulateBackupsList();
            }
            IsProcessing = false;
        }

        public override void OnStepExited()
        {
            MessengerInstance.Send(new ShowHideElementMessage(ShowHideElementMessage.ElementType.StartScanBottomBar, false));

            //Call base.
            base.OnStepExited();
        }

        /// <summary>
        /// Rebuilds BackupsList from scratch, and the finally block decides the outcome. A success
        /// with entries restores the step title. An exception other than cancellation sets failed
        /// and shows the could-not-load popup. A null or false Success, a cancelled fetch, or a
        /// success with zero backups leaves the list empty without failed set, so each shows the
        /// no-backup popup; both popups set IsStepError.
        /// </summary>
        private async Task PopulateBackupsList()
        {
            var failed = false;

            IsLoadingBackups = true;

            // While loading, the title is the step number followed by the retrieving text; for
            // example, Order 4 yields "4." followed by the localized RetrievingTitle string.
            Title = $"{Order}." + GetLocalizedString("RetrievingTitle");

            BackupsList.Clear();

            var lstBackupViewModels = new List<BackupViewModel>();

            try
            {
                // Item1 carries the status (Success, Message, Error) and Item2 the backups.
                // Success is a nullable bool, so null and false both fall through to the failure
                // logging below.
                var cloudBackups = await _iCloudClient.GetBackupInfoListAsync(_iCloudClient.LoginDetails.AppleId, _cancellationToken.Token);

                if (cloudBackups.Item1.Success != null)
                {
                    if (cloudBackups.Item1.Success.Value)
                    {
                        await _mixPanelAnalyticsApi.PublishiCloudbackupEvent(true, null, cloudBackups.Item2.Count);

                        var scansDescriptions = await _manifestProvider.ListCloudBackupManifestsAsync();

                        // Sorting by LastBackupDate descending puts the newest backup first, and
                        // that is the one selected after the loop.
                        foreach (var cloudbackup in cloudBackups.Item2.OrderByDescending(cb => cb.LastBackupDate).ToList())
                        {
                            var downloaded = false;

                            // A local manifest matches only when backup time, OS version and
                            // device name are equal and the device ID equals the UDID ignoring
                            // case. The query is deferred, so Any and First each evaluate it
                            // again.
                            var backupScan = scansDescriptions.Where(
                                exBackup => exBackup.BackupTime == cloudbackup.LastBackupDate
                                            && exBackup.DeviceOsVersion == cloudbackup.IcloudVersion
                                            && exBackup.DeviceName == cloudbackup.DeviceName
                                            && exBackup.DeviceId.Equals(cloudbackup.Udid, StringComparison.InvariantCultureIgnoreCase));

                            if (backupScan.Any())
                            {
                                // A match whose BackupLocation directory no longer exists counts
                                // as not downloaded and keeps the Error state.
                                downloaded = Directory.Exists(backupScan.First().BackupLocation);
                            }

                            var backupDownloadState = iCloudDownloadState.Error;

                            if (downloaded)
                            {
                                var backupDescription = backupScan.First();

                                // No scan type marks a complete download, so a local copy shows as
                                // DownloadingFailed.
                                if (false)
                                {
                                    backupDownloadState = iCloudDownloadState.Downloaded;
                                }
                                else
                                {
                                    backupDownloadState = iCloudDownloadState.DownloadingFailed;
                                }
                            }

                            lstBackupViewModels.Add(new BackupViewModel(_logger)
                            {
                                Name = cloudbackup.DeviceName,
                                Model = cloudbackup.ProductName,
                                Size = cloudbackup.Size,
                                Date = cloudbackup.LastBackupDate,
                                Udid = cloudbackup.Udid,
                                SnapshotId = cloudbackup.SnapshotId,
                                BAckupDownloadState = backupDownloadState,
                                IcloudVersion = cloudbackup.IcloudVersion
                            });
                        }

                        // Items go into the observable collection only after the whole loop
                        // succeeds, so an exception mid-loop leaves BackupsList empty.
                        lstBackupViewModels.ForEach(x =>
                        {
                            BackupsList.Add(x);
                        });

                        SelectedBackup = BackupsList.FirstOrDefault();
                        // Returning here still runs the finally block, which sees failed as false
                        // and shows the no-backup popup only if the account had zero backups.
                        return;
                    }
                }

                // Reached when Success is null or false; the count sent is 0 because the list is
                // filled only on success.
                await _mixPanelAnalyticsApi.PublishiCloudbackupEvent(false, cloudBackups.Item1?.Error, lstBackupViewModels.Count);

                _logger.Info("Retrieving snapshots failed");
                _logger.Info($"Retrieving snapshots Message : {cloudBackups.Item1?.Message}");
                _logger.Info($"Retrieving snapshots Error : {cloudBackups.Item1?.Error}");
            }
            catch (BackupClientException ex)
            {
                failed = true;
                await _mixPanelAnalyticsApi.PublishiCloudbackupEvent(false, ex.InnerException?.ToString(), lstBackupViewModels.Count);
            }
            catch (OperationCanceledException)
            {
                // ignored
            }
            catch (Exception ex)
            {
                failed = true;
                await _mixPanelAnalyticsApi.PublishiCloudbackupEvent(false, ex.InnerException?.ToString(), lstBackupViewModels.Count);
            }
            finally
            {
                IsLoadingBackups = false;

                if (failed)
                {
                    IsStepError = true;
                    MessengerInstance.Send(new OpenPopupMessage(OpenPopupMessage.PopupType.GeneralExceptionDialog,
                        GetLocalizedString("ICloudGeneralExceptionHandlingPopupBackupExceptionTitle"),
                        GetLocalizedString("RecoverFromIcloudCouldNotLoadBackupsList")));
                }
                else if (lstBackupViewModels.Count == 0)
                {
                    IsStepError = true;
                    MessengerInstance.Send(new OpenPopupMessage(OpenPopupMessage.PopupType.GeneralExceptionDialog,
                        GetLocalizedString("ICloudGeneralExceptionHandlingPopupNoBackupFoundTitle"),
                        GetLocalizedString("RecoverFromIcloudNoBackupFound")));
                }
                else
                {
                    Title = $"{Order}." + StepTitle;
                }
            }
        }

        #endregion

        public override string StepName
        {
            get { return "RecoverFromICloudStep4"; }
        }

        public override string StepTitle
        {
            get
            {
                try
                {
                    return GetLocalizedString("SelectTitle");
                }
                catch
                {
                    return null;
                }
            }
        }
    }
}
