/*
 * Runs the first step of recovering from an iOS backup. It lists the local backups, lets the user
 * add a backup folder, and passes the chosen backup on to the next step. Entering the step
 * rebuilds BackupsList from the manifest provider, newest first, and then fetches sizes for
 * entries whose stored size is zero. Browsing registers the chosen folder with the provider, shows
 * a popup if that fails, and then refreshes the list the same way. One cancellation source is
 * shared by the size fetch and CancelGetData, which OnStepExited calls.
 */
namespace ZALNETRO.DeviceRecovery.ViewModel.Tabs.RecoverFromIosBackup
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Diagnostics;
	using System.IO;
	using System.Linq;
	using System.Threading;
	using System.Threading.Tasks;
	using System.Windows;
	using System.Windows.Forms;
	using System.Windows.Input;

	using ZALNETRO.DeviceRecovery.Messages;
	using ED.Shared.Utils;

	using global::ZALNETRO.AppleDevice.Device;
	using global::ZALNETRO.DeviceRecovery.ViewModel.Popups;
	using global::ZALNETRO.Enums;
	using global::ZALNETRO.RecoveryLib;
	using global::ZALNETRO.RecoveryLib.Data;
	using global::ZALNETRO.Tracking;
	using global::ZALNETRO.UIComponents;
	using global::ZALNETRO.Utils;

	using GalaSoft.MvvmLight.Command;
	using GalaSoft.MvvmLight.Ioc;
	using GalaSoft.MvvmLight.Messaging;

	using MvvmDialogs;

	using Application = System.Windows.Application;
	using Directory = System.IO.Directory;
	using MessageBox = System.Windows.MessageBox;

	using Ninject.Extensions.Logging;


	using ZALNETRO.UIComponents.Extensions;


	public class Step1ViewModel : TabStepViewModelBase
	{
		private readonly IAppleDeviceManager _appleDeviceManager;

		private readonly IManifestProvider _manifestProvider;

		private readonly IDialogService _dialogService;

		private readonly IMixPanelAnalyticsApi _mixPanelAnalyticsApi;    

		/// <summary>
		/// Holds the source for the size query in flight and is null when none is running.
		/// UpdateBackupsSizesAsync sets it and clears it in its finally block, so CancelGetData
		/// only has something to cancel during that await.
		/// </summary>
		private CancellationTokenSource _getSizeCancellationToken;

		private RelayCommand<object> _dataGridRowDoubleClickCommand { get; set; }

		private ICommand _browseBackupsCommand;

		private bool _doesNotContainAnyBackup;

		private bool _isLoadingBackups;

		private BackupViewModel _selectedBackup;

		private RelayCommand _nextStepCommand;

		/// <summary>
		/// Set from outside before the step is entered. OnStepEntered uses it once to preselect the
		/// backup with the same serial number, then clears it.
		/// </summary>
		public string BackupDeviceSerialNumber { get; set; } 

		/// <summary>
		/// Bound list that RefreshBackupsList rebuilds. It is cleared first so repeated refreshes
		/// do not duplicate rows.
		/// </summary>
		public ObservableCollection<BackupViewModel> BackupsList { get; } = new ObservableCollection<BackupViewModel>();

		public Step1ViewModel(ILogger logger, IAppleDeviceManager appleDeviceManager, IDialogService dialogService, IMixPanelAnalyticsApi mixPanelAnalyticsApi, IManifestProvider manifestProvider)
			: base(logger)
		{
			this._appleDeviceManager = appleDeviceManager;
			this._dialogService = dialogService;
			this._mixPanelAnalyticsApi = mixPanelAnalyticsApi;
			this._manifestProvider = manifestProvider;

			this.IsStepVisible = true;
			this.StepEnumName = StepNamesEnum.RecoverFromIosBackup;
		}

		public override string StepName => "RecoverFromIosBackupStep1";

		public override int Order => 1;

		public bool DoesNotContainAnyBackup
		{
			get
			{
				return this._doesNotContainAnyBackup;
			}

			set
			{
				this.Set(() => this.DoesNotContainAnyBackup, ref this._doesNotContainAnyBackup, value);
			}
		}

		public bool IsLoadingBackups
		{
			get
			{
				return this._isLoadingBackups;
			}

			set
			{
				this.Set(() => this.IsLoadingBackups, ref this._isLoadingBackups, value);
			}
		}

		public BackupViewModel SelectedBackup
		{
			get
			{
				return this._selectedBackup;
			}

			set
			{
				this.Set(() => this.SelectedBackup, ref this._selectedBackup, value);
				// The can-execute check of NextStepCommand is SelectedBackup != null, so it is
				// re-queried on every change. Setting null, as RefreshBackupsList does, disables
				// Next.
				this.NextStepCommand.RaiseCanExecuteChanged();
			}
		}

		public ICommand BrowseBackupsCommand => this._browseBackupsCommand ?? (this._browseBackupsCommand = new RelayCommand(this.ExecuteBrowseBackupsCommand));

		public override RelayCommand NextStepCommand => this._nextStepCommand ?? (this._nextStepCommand = new RelayCommand(
			() =>
			{
				// The selected BackupViewModel becomes the state handed to the next step.
				this.ParentTab.StepForward(this.SelectedBackup);
			}, () => this.SelectedBackup != null));

		public RelayCommand<object> DataGridRowDoubleClickCommand => this._dataGridRowDoubleClickCommand ?? (this._dataGridRowDoubleClickCommand = new RelayCommand<object>(this.ExecuteOpenExplorerOnRowDoubleClickCommand));

		private void ExecuteOpenExplorerOnRowDoubleClickCommand(object datacontext)
		{
			var backupVm = datacontext as BackupViewModel;

			// A double-click is ignored when its argument is not a BackupViewModel or has no
			// backup location.
			if (string.IsNullOrEmpty(backupVm?.ScanDescription?.BackupLocation))
			{
				return;
			}

			try
			{
				// Opens the backup folder in Windows Explorer. Any failure to start the process is
				// swallowed.
				Process.Start("explorer.exe", backupVm.ScanDescription?.BackupLocation);
			}
			catch
			{
				// ignored
			}
		}

		private async void ExecuteBrowseBackupsCommand()
		{
			// The dialog starts in the first folder returned by FolderUtils.GetItunesBackupsFolder
			// and does not offer a new-folder button.
			var dlg = new FolderBrowserDialog
			{
				Description = (string)Application.Current.FindResource("BrowseBackupFolderTitle"),
				SelectedPath = FolderUtils.GetItunesBackupsFolder()[0].FullName,
				ShowNewFolderButton = false
			};

			if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				// Clears the selection and the empty-list flag before the folder is processed,
				// which keeps Next disabled until a backup is picked again.
				this.SelectedBackup = null;
				this.DoesNotContainAnyBackup = false;

				DirectoryInfo selectedDirectory = new DirectoryInfo(dlg.SelectedPath);

				try
				{
					// A FileNotFoundException, a NotBackupException and any other exception each
					// show a popup with a different localized message. In every case the method
					// then goes on to the refresh below.
					await this._manifestProvider.AddAppBackupManifestAsync(selectedDirectory);
				}
				catch (FileNotFoundException)
				{
					DeviceGeneralExceptionHandlingPopupViewModel popupVm = new DeviceGeneralExceptionHandlingPopupViewModel(this._logger)
					{
						GeneralExceptionHandlingPopupExceptionTitle = this.GetLocalizedString("UnexpectedErrorPopupTitle"),
						GeneralExceptionHandlingPopupExceptionMessage = this.GetLocalizedString("RecoverFromItunesBackupFileNotFound")
					};
					await this._dialogService.ShowDialogAsync(this, popupVm);
				}
				catch (NotBackupException)
				{
					// The not-a-backup message is a format string that is filled with the chosen
					// path.
					string msg = string.Format(this.GetLocalizedString("RecoverFromItunesNotValidBackup"), dlg.SelectedPath);

					DeviceGeneralExceptionHandlingPopupViewModel popupVm = new DeviceGeneralExceptionHandlingPopupViewModel(this._logger)
					{
						GeneralExceptionHandlingPopupExceptionTitle = this.GetLocalizedString("UnexpectedErrorPopupTitle"),
						GeneralExceptionHandlingPopupExceptionMessage = msg
					};
					await this._dialogService.ShowDialogAsync(this, popupVm);
				}
				catch
				{
					DeviceGeneralExceptionHandlingPopupViewModel popupVm = new DeviceGeneralExceptionHandlingPopupViewModel(this._logger)
					{
						GeneralExceptionHandlingPopupExceptionTitle = this.GetLocalizedString("UnexpectedErrorPopupTitle"),
						GeneralExceptionHandlingPopupExceptionMessage = this.GetLocalizedString("RecoverFromItunesFailedToAddBackup")
					};
					await this._dialogService.ShowDialogAsync(this, popupVm);
				}

				// The refresh runs whether or not the add succeeded, so the list always shows what
				// the provider lists after the attempt.
				var lstScans = await this.RefreshBackupsList();
				// The flag is also set when RefreshBackupsList swallowed an error and returned an
				// empty list.
				this.DoesNotContainAnyBackup = lstScans.Count == 0;

				// start task to update sizes
				await this.UpdateBackupsSizesAsync(lstScans.Where(s => s.Size == 0ul).Select(x => x.ScanId));
			}
		}

		public override async void OnStepEntered(object state)
		{
			this.EnsureAllStepsAreAllReset();
			this.IsStepCompleted = true;
			// These messages tell listeners to show the device buttons panel and its
			// recover-from-file-system button.
			this.MessengerInstance.Send<ShowHideElementMessage>(new ShowHideElementMessage(ShowHideElementMessage.ElementType.DeviceButtonsPanel, true));
			this.MessengerInstance.Send<ShowHideElementMessage>(new ShowHideElementMessage(ShowHideElementMessage.ElementType.DeviceButtonsPanel_RecoverFromDeviceFileSystem, true));


			// IsLoadingBackups covers only the list refresh. It is false again before the size
			// fetch starts.
			this.IsLoadingBackups = true;
			var lstScans = await this.RefreshBackupsList();
			this.DoesNotContainAnyBackup = lstScans.Count == 0;
			this.IsLoadingBackups = false;

			// start task to update sizes
			await this.UpdateBackupsSizesAsync(lstScans.Where(s => s.Size == 0ul).Select(x => x.ScanId));

			// if the step was entered with a selected backup,
			// choose the current selected backup
			if (!string.IsNullOrEmpty(this.BackupDeviceSerialNumber))
			{
				// Preselection runs only after the awaited size fetch completes. Any guarantees
				// that First finds a match; with no match the selection stays null from the
				// refresh.
				if (this.BackupsList.Any(x => x.SerialNumber == this.BackupDeviceSerialNumber))
				{
					this.SelectedBackup = this.BackupsList.First(x => x.SerialNumber == this.BackupDeviceSerialNumber);
				}

				// Cleared whether or not a match was found, so a later entry does not reselect it.
				this.BackupDeviceSerialNumber = null;
			}
		}

		/// <summary>
		/// Returns false when the query throws. The error is logged rather than rethrown, so a
		/// single unreadable backup does not stop the list from being built.
		/// </summary>
		private async Task<bool> UpdateEncryptedStatusAsync(ScanDescription backup)
		{
			bool isEncrypted = false;

			try
			{
				isEncrypted = await this._appleDeviceManager.QueryIphoneBackupEncryptedAsync(new DirectoryInfo(backup.BackupLocation));
			}
			catch (Exception ex)
			{
				this._logger.Warn("Cannot get the encrypted status of the current backup " + backup.BackupLocation);
				this._logger.ErrorException(ex.Message, ex);
			}

			return isEncrypted;
		}

		private async Task UpdateBackupsSizesAsync(IEnumerable<Guid> scanIds)
		{
			// An empty set returns at once without creating a cancellation source.
			if (!scanIds.Any())
			{
				return;
			}

			// Each call creates a new source. CancelGetData cancels whichever source is current.
			this._getSizeCancellationToken = new CancellationTokenSource();

			try
			{
				// The device type comes from the running App instance. Results are matched to rows
				// by ScanId, and a size whose ScanId is no longer in BackupsList is dropped.
				var sizes = await this._manifestProvider.GetAppBackupsSizesAsync(((App)Application.Current).DeviceType, scanIds.ToArray(), this._getSizeCancellationToken.Token);

				foreach (var size in sizes)
				{
					BackupViewModel vm = this.BackupsList.FirstOrDefault(x => x.ScanDescription.ScanId.Equals(size.ScanId));

					if (vm != null)
					{
						vm.Size = size.Size;
					}
				}
			}
			catch (OperationCanceledException)
			{
				// Ignore this exception
			}
			finally
			{
				// Reset to null once the query ends, whether it completed, was cancelled or threw.
				// Exceptions other than cancellation still reach the caller.
				this._getSizeCancellationToken = null;
			}
		}

		/// <summary>
		/// Returns the raw ScanDescription list. If listing throws, the empty list created below is
		/// returned. If a later step throws, the listed scans are returned even though BackupsList
		/// may be left empty or partly filled.
		/// </summary>
		private async Task<List<ScanDescription>> RefreshBackupsList()
		{
			this.BackupsList.Clear();
			this.SelectedBackup = null;

			List<BackupViewModel> tmpBackupList = new List<BackupViewModel>();

			List<ScanDescription> lstScans = new List<ScanDescription>();

			try
			{
				// Every backup folder from FolderUtils is passed to the provider.
				lstScans = await this._manifestProvider.ListAppBackupManifestsAsync(FolderUtils.GetItunesBackupsFolder());

				foreach (ScanDescription scan in lstScans)
				{
					// Each scan's encryption query is awaited inside the loop, so the queries run
					// one after another.
					tmpBackupList.Add(
						new BackupViewModel(this._logger)
						{
							IsEncrypted = await this.UpdateEncryptedStatusAsync(scan),
							BackupName = scan.DeviceName,
							Device = scan.DeviceModel,
							Size = scan.Size,
							Date = scan.BackupTime,
							SerialNumber = scan.SerialNumber,
							ScanDescription = scan,
							SoftwareVersion = scan.DeviceOsVersion
						});
				}

				// Fill the observable collection, newest backups first
				tmpBackupList.OrderByDescending(scan => scan.Date).ToList().ForEach(x => { BackupsList.Add(x);});

				// Counts every subdirectory of each existing backup folder, including ones that
				// are not valid backups. For example, folders with 3 and 2 subdirectories and 4
				// recognized backups publish (4, 5, false).
				int countBackups = 0;
				foreach (var backupDir in FolderUtils.GetItunesBackupsFolder())
				{
					if (!backupDir.Exists)
					{
						continue;
					}

					countBackups += Directory.GetDirectories(backupDir.FullName).Length;
				}

				// Send analitics
				await this._mixPanelAnalyticsApi.PublishBackupsInfoEvent(this.BackupsList.Count, countBackups, false);
			}
			catch
			{
				// does nothing
			}

			return lstScans;
		}

		public void CancelGetData()
		{
			// The null check covers the case where no query is running, and
			// IsCancellationRequested avoids cancelling the same source twice.
			if (this._getSizeCancellationToken != null && !this._getSizeCancellationToken.IsCancellationRequested)
			{
				this._getSizeCancellationToken.Cancel();
			}
		}

		public override void OnStepExited()
		{
			// Leaving the step stops a pending size query. BackupsList and the selection are kept.
			this.CancelGetData();
		}
	}
}
