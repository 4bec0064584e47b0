/*
 * Settings step that lists devices having incremental backups and deletes the backup folders of
 * the ones the user ticks. On entry it asks the device manager for name and ID pairs, lowercases
 * the IDs and shows them all unselected. Toggling a row invalidates WPF command requery, so the
 * Delete command's can-execute check (at least one row selected) is evaluated again. Delete walks
 * the selected rows and removes every folder in the backups directory whose lowercased path
 * contains that row's ID, one folder at a time on a worker task. It then flags the deletion as
 * finished.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ZALNETRO.DeviceRecovery.Messages;
using ED.Shared.Utils;
using ZALNETRO.DeviceRecovery.ViewModel.Tabs;
using GalaSoft.MvvmLight.CommandWpf;
using ZALNETRO.AppleDevice.Device;
using ZALNETRO.Utils;
using ZALNETRO.MVVM.ViewModel;
using MvvmDialogs;
using Ninject.Extensions.Logging;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups.Settings
{
    public class RemoveIncrementalBackupsViewModel : TabStepViewModelBase, IModalDialogViewModel
    {
        /// <summary>
        /// One list row: Name is shown to the user, and Value is the lowercased device ID used to
        /// match backup folders.
        /// </summary>
        public class DevicesUsedForIncrementalBackup: CommonViewModel
        {
            private string _name;
            private string _value;
            private bool _selected;

            public string Name
            {
                get => _name;
                set
                {
                    Set(() => Name, ref _name, value);
                }
            }
            public string Value
            {
                get => _value;
                set
                {
                    Set(() => Value, ref _value, value);
                }
            }

            public bool Selected
            {
                get => _selected;
                set
                {
                    Set(() => Selected, ref _selected, value);
                    // The CommandWpf RelayCommand listens to CommandManager.RequerySuggested, so
                    // this makes DeleteSelectedBackupsCommand re-run its can-execute check.
                    CommandManager.InvalidateRequerySuggested();

                }
            }

            public DevicesUsedForIncrementalBackup(ILogger logger, string name, string value) : base(logger)
            {
                Name = name;
                Value = value;
                Selected = false;
            }
        }

        private readonly IAppleDeviceManager _appleDeviceManager;
        private RelayCommand _deleteSelectedBackupsCommand;
        private ICommand _goToSettingsMainScreenCommand;
        private ObservableCollection<DevicesUsedForIncrementalBackup> _deviceForIncrementalBackupList;
        private bool _hasDeletionBeenSuccessful;
        private bool _isDeleting;

        public bool HasDeletionBeenSuccessful
        {
            get => _hasDeletionBeenSuccessful;
            set
            {
                Set(() => HasDeletionBeenSuccessful, ref _hasDeletionBeenSuccessful, value);
            }
        }

        public bool IsDeleting
        {
            get => _isDeleting;
            set
            {
                Set(() => IsDeleting, ref _isDeleting, value);
            }
        }

        public ObservableCollection<DevicesUsedForIncrementalBackup> DeviceForIncrementalBackupList
        {
            get => _deviceForIncrementalBackupList;
            set
            {
                Set(() => DeviceForIncrementalBackupList, ref _deviceForIncrementalBackupList, value);
            }
        }

        public ICommand GoToSettingsMainScreenCommand =>
            _goToSettingsMainScreenCommand ?? (_goToSettingsMainScreenCommand = new RelayCommand(() =>
            {
                ParentTab.GoToStepByName("SettingsPopup");
            }));

        public RelayCommand DeleteSelectedBackupsCommand =>
            _deleteSelectedBackupsCommand ?? (_deleteSelectedBackupsCommand = new RelayCommand(async () =>
            {
                
                IsBusy = true;
                foreach (var device in DeviceForIncrementalBackupList.Where(x => x.Selected))
                {
                    // An empty ID must be skipped because Contains("") is true for every path,
                    // which would match every backup folder.
                    if (string.IsNullOrEmpty(device.Value))
                    {
                        continue;
                    }
                    var directoriesToDelete = Directory.EnumerateDirectories(
                        FolderUtils.GetEnigmaiTunesBackupsFolder().FullName).Where(x => x.ToLowerInvariant().Contains(device.Value));
                    // The enumeration is lazy, so listing errors surface inside this try as well.
                    // Any failure stops the remaining folders for this device only; the loop moves
                    // on to the next device.
                    try
                    {
                        foreach (var directoryToDelete in directoriesToDelete)
                        {
                            var dirInfo = new DirectoryInfo(directoryToDelete);
                            // Each deletion runs off the UI thread and is awaited before the next
                            // one starts.
                            await Task.Factory.StartNew(() => FolderUtils.RecursiveDelete(dirInfo));
                        }
                    }
                    catch (Exception exception)
                    {
                        _logger.Info($"An error occured when deleting incremental backups for device ID : {device.Value}");
                        _logger.ErrorException(exception.Message, exception);
                    }
                }
                IsBusy = false;
                // Set once every selected device has been processed; errors above are only logged.
                HasDeletionBeenSuccessful = true;
            }, 
            ()=> DeviceForIncrementalBackupList != null && DeviceForIncrementalBackupList.Any(x => x.Selected)));

        public RemoveIncrementalBackupsViewModel(ILogger logger, IAppleDeviceManager appleDeviceManager) : base(logger)
        {
            _appleDeviceManager = appleDeviceManager;
            DeviceForIncrementalBackupList = new ObservableCollection<DevicesUsedForIncrementalBackup>();

        }

        /// <summary>
        /// A fresh list is built and then assigned in one step, so the view rebinds once and
        /// earlier selections are discarded.
        /// </summary>
        public override async void OnStepEntered(object state)
        {
            HasDeletionBeenSuccessful = false;
            var tmpList = new ObservableCollection<DevicesUsedForIncrementalBackup>();
            var dico = await this._appleDeviceManager.GetDevicesUsedForIncrementalBackup();
            foreach (var e in dico)
            { 
                tmpList.Add(new DevicesUsedForIncrementalBackup(_logger, e.Key, e.Value.ToLower()));
            }
            DeviceForIncrementalBackupList = tmpList;
        }

        public override int Order => 2;

        public override string StepName => "RemoveIncrementalBackupsPopup";

        /// <summary>
        /// Explicit interface member that forwards to the base DialogResult.
        /// </summary>
        bool? IModalDialogViewModel.DialogResult => DialogResult;
    }
}
