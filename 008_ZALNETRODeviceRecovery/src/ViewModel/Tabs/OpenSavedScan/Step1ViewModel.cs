/*
 * Runs the first step of the open-saved-scan tab: it lists saved scans from the manifest provider
 * and lets the user open or delete one. Entering the step resets the tab's other steps, marks this
 * one complete and reloads the list, which keeps only processed, non-empty scans, newest first.
 * Next copies the chosen scan's description into the shared recovery state, then moves the parent
 * tab forward with the chosen backup. Delete opens a confirmation popup and waits for the answer
 * that arrives through the messenger. It then deletes by scan id and reloads the list.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ED.Shared.Utils;
using GalaSoft.MvvmLight.Command;
using Ninject;
using Ninject.Extensions.Logging;
using ZALNETRO.Enums;
using ZALNETRO.MVVM.Messages;
using ZALNETRO.RecoveryLib;
using ZALNETRO.RecoveryLib.Data;
using ZALNETRO.DeviceRecovery.Messages;

namespace ZALNETRO.DeviceRecovery.ViewModel.Tabs.OpenSavedScan
{
    public sealed class Step1ViewModel : TabStepViewModelBase
    {
        private BackupViewModel _selectedBackup;
        private readonly RecoveryStateViewModel _recoveryStateViewModel;
        private readonly IManifestProvider _manifestProvider;
        private RelayCommand _nextStepCommand;
        private ICommand _deleteScanCommand;
        /// <summary>
        /// Loop flag for ConfirmDeleteBackup; it becomes true once a popup answer has been seen.
        /// </summary>
        private bool _confirmDelete;
        /// <summary>
        /// The popup's answer, written by the DeleteSavedScanMessage handler; null means no answer
        /// has arrived yet.
        /// </summary>
        private bool? _confirmDeleteDialogResult;

        public ObservableCollection<BackupViewModel> BackupsList { get; } = new ObservableCollection<BackupViewModel>();

        /// <summary>
        /// Enabled only while a backup is selected. The recovery state's description is set before
        /// StepForward runs, so it is already in place when the tab advances.
        /// </summary>
        public override RelayCommand NextStepCommand => _nextStepCommand ?? (_nextStepCommand = new RelayCommand(
                                                            async () =>
                                                            {
                                                                _recoveryStateViewModel.ScanDescription = SelectedBackup.ScanDescription;
                                                                ParentTab.StepForward(SelectedBackup);
                                                            },
                                                            () => (SelectedBackup != null)));

        public ICommand DeleteScanCommand => _deleteScanCommand ?? (_deleteScanCommand = new RelayCommand<BackupViewModel>(async backup =>
        {
            bool deleteScan = await ConfirmDeleteBackup();

            if (deleteScan)
            {
                // Deletes by the scan's id, then rebuilds the whole list from the provider instead
                // of removing one entry locally.
                await _manifestProvider.DeleteSavedScanAsync(backup.ScanDescription.ScanId);
                await PopulateBackupsList();
            }
        }));

        private async Task<bool>  ConfirmDeleteBackup()
        {
            // Both values are cleared first, so an answer from an earlier delete cannot end this
            // wait at once.
            _confirmDelete = false;
            _confirmDeleteDialogResult = null;

            // Asks the UI to open the delete popup. The answer comes back only through the
            // DeleteSavedScanMessage registered in the constructor.
            MessengerInstance.Send(new GlobalOpenPopupMessage(GlobalOpenPopupMessage.PopupType.DeleteSavedScanPopup));

            // Polls every 2 seconds with no timeout. If the answer arrives at 3 seconds, the check
            // after the second delay sees it and the method returns at about 4 seconds.
            while (!_confirmDelete)
            {
                await Task.Delay(2000);
                _confirmDelete = _confirmDeleteDialogResult != null;
            }

            // The loop exits only once the answer is non-null, so this returns the popup's yes or
            // no.
            return _confirmDeleteDialogResult == null || _confirmDeleteDialogResult.Value;
        }

        public BackupViewModel SelectedBackup
        {
            get { return _selectedBackup; }
            set
            {
                Set(() => SelectedBackup, ref _selectedBackup, value);
                // Re-queries NextStepCommand so its enabled state follows the selection.
                NextStepCommand.RaiseCanExecuteChanged();
            }
        }

        public Step1ViewModel(ILogger logger, RecoveryStateViewModel recoveryStateViewModel, IManifestProvider manifestProvider) : base(logger)
        {
            _recoveryStateViewModel = recoveryStateViewModel;
            _manifestProvider = manifestProvider;
            // This is the first step, so going back is disabled.
            CanGoToPreviousStep = false;
            StepEnumName = StepNamesEnum.OpenSavedScanStep1;
            IsStepVisible = true;
            // Stores the popup's answer for ConfirmDeleteBackup's polling loop to pick up.
            MessengerInstance.Register<DeleteSavedScanMessage>(this, m => { _confirmDeleteDialogResult = m.DeleteSavedScan;});
        }

        public override async void OnStepEntered(object state)
        {
            MessengerInstance.Send(new ShowHideElementMessage(ShowHideElementMessage.ElementType.OpenSavedScanTab, true));
            MessengerInstance.Send(new ShowHideElementMessage(ShowHideElementMessage.ElementType.MainMenu, true));
            // Resets the tab's steps before this one is marked complete and the list is loaded.
            EnsureAllStepsAreAllReset();
            IsStepCompleted = true;
            await PopulateBackupsList();
        }

        /// <summary>
        /// Any source other than cloud, device or local backup throws ArgumentOutOfRangeException, which
        /// stops PopulateBackupsList partway through.
        /// </summary>
        private static ScanType ParseScanType(BackupSource backupSource)
        {
            switch (backupSource)
            {
                case BackupSource.FromCloud:
                    return ScanType.FromIcloud;

                case BackupSource.FromDevice:
                    return ScanType.FromDevice;

                case BackupSource.FromApp:
                    return ScanType.FromBackup;

                default:
                    throw new System.ArgumentOutOfRangeException(nameof(backupSource), backupSource, null);
            }
        }

        private async Task PopulateBackupsList()
        {
            // Requests saved scans from every backup source for the running app's device type.
            var scanDescriptions = await _manifestProvider.ListSavedScansAsync(((App)System.Windows.Application.Current).DeviceType, BackupSource.FromAll);
            // Example: A (processed, 5 MB, older), B (processed, size 0), C (unprocessed) and D
            // (processed, 2 MB, newer) yield D, then A.
            var orderedLists = scanDescriptions
                .Where(scanDescription => scanDescription.IsProcessed && scanDescription.Size != 0)
                .OrderByDescending(scan => scan.ScanTime);

            // Cleared only after the provider call returns, so the previous list stays shown while
            // the load is pending.
            BackupsList.Clear();
            foreach (ScanDescription scanDescription in orderedLists)
            {
                BackupsList.Add(new BackupViewModel(_logger)
                {
                    ScannedItem = scanDescription.DeviceName,
                    ScanSource = scanDescription.DeviceModel,
                    SoftwareVersion = scanDescription.DeviceOsVersion,
                    Size = scanDescription.Size,
                    Date = scanDescription.ScanTime,
                    Type = ParseScanType(scanDescription.BackupSource),
                    ScanDescription = scanDescription,
                });
            }
        }

        /// <summary>
        /// Sort key; the tab adds its steps in ascending Order.
        /// </summary>
        public override int Order => 1;
        public override string StepName => nameof(StepNamesEnum.OpenSavedScanStep1);
    }
}
