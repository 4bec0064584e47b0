using ZALNETRO.DeviceRecovery.Messages;
using ZALNETRO.DeviceRecovery.ViewModel.Tabs;
using GalaSoft.MvvmLight.CommandWpf;
using Ninject.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CommonServiceLocator;
using ZALNETRO.MVVM.ViewModel;
using ZALNETRO.Utils;
using MvvmDialogs;
using System.Windows.Input;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups
{
    /// <summary>
    /// ViewModel for dialog Not enough free space on drive
    /// </summary>
    public sealed class NotEnoughFreeSpacePopupViewModel : CommonDialogViewModel, IModalDialogViewModel
    {
        /// <summary>
        /// True if drive selection UI is activated; otherwise False.
        /// </summary>
        private  bool _isDriveSelectionActivated;
        /// <summary>
        /// Drive selected by user in selection grid
        /// </summary>
        private int _selectedDrive;
        /// <summary>
        /// True if selected drive has enough free space else False
        /// </summary>
        private bool _hasSelectedDriveEnoughSpace;
        /// <summary>
        /// True if selected drive will be used for this session only else False.
        /// </summary>
        private bool _isDriveSelectedForThisSession;
        /// <summary>
        /// Dictionary of drives holding info about available drives on user machine.
        /// </summary>
        private Dictionary<int, DriveDataInfo> _drivesAvailable;
        /// <summary>
        /// Name of the drive with not-enough-free-space.
        /// </summary>
        public string DriveName { get; set; }
        /// <summary>
        /// Space required on a drive to perfrom export in string format.
        /// </summary>
        public string FreeSpaceRequiredStr { get; set; }
        /// <summary>
        /// Space required on a drive to perfrom export in long format.
        /// </summary>
        public long FreeSpaceRequired { get; set; }
        /// <summary>
        /// Dictionary of drives holding info about available drives on user machine.
        /// </summary>
        public Dictionary<int, DriveDataInfo> DrivesAvailable
        {
            // Keys are consecutive positions 0..n-1 assigned by GetDataSource, not drive letters.
            // SelectedDrive holds one of these keys.
            get { return _drivesAvailable; }
            set { Set(() => DrivesAvailable, ref _drivesAvailable, value); }
        }
        /// <summary>
        /// True if drive selection UI is activated; otherwise False.
        /// </summary>
        public bool IsDriveSelectionActivated
        {
            get { return _isDriveSelectionActivated; }
            set { Set(() => IsDriveSelectionActivated, ref _isDriveSelectionActivated, value); }
        }
        /// <summary>
        /// Index of a drive selected by user in selection grid
        /// </summary>
        public int SelectedDrive
        {
            get { return _selectedDrive; }
            set
            {
                Set(() => SelectedDrive, ref _selectedDrive, value);
                // Picking any drive hides the warning right away. The real space check runs only
                // when OK is pressed.
                if (!_hasSelectedDriveEnoughSpace)
                {
                    HasSelectedDriveEnoughSpace = true;
                }
            }
        }
        /// <summary>
        /// True if selected drive has enough free space else False
        /// </summary>
        public bool HasSelectedDriveEnoughSpace
        {
            get { return _hasSelectedDriveEnoughSpace; }
            set { Set(() => HasSelectedDriveEnoughSpace, ref _hasSelectedDriveEnoughSpace, value); }
        }
        /// <summary>
        /// True if selected drive will be used for this session only else False.
        /// </summary>
        public bool IsDriveSelectedForThisSession
        {
            get { return _isDriveSelectedForThisSession; }
            set { Set(() => IsDriveSelectedForThisSession, ref _isDriveSelectedForThisSession, value); }
        }

        #region Commands

        private ICommand _closeWindowCommand;
        private ICommand _cancelCommand;
        private ICommand _showDriveSelectionUICommand;
        private ICommand _refreshDriveListCommand;

        /// <summary>
        /// Command to set on button Ok.
        /// </summary>
        public ICommand CloseWindowCommand
        {
            get
            {
                return _closeWindowCommand ??
                    (_closeWindowCommand = new RelayCommand(() =>
                    {
                        // OK re-checks against the live drive list, because the chosen drive may
                        // have been removed or filled since the list was built. First throws when
                        // _selectedDrive is not a key (for example an empty list after a refresh),
                        // and the catch then leaves the dialog open with nothing changed.
                        try
                        {
                            //Check selected drive is proper i.e. Found in drive selection grid/Not removed between
                            var driveNameChosen = DrivesAvailable.First(x => x.Key == _selectedDrive).Value;
                            // Matches on the root name as DriveInfo reports it, such as "D:\".
                            var selectedDrive = DriveInfo.GetDrives().FirstOrDefault(t => t.Name == driveNameChosen.DriveName);

                            //If drive is removed
                            if (selectedDrive == null)
                            {
                                // If the drive is gone, the selection grid is shown and the
                                // warning raised so the user can pick another.
                                if (!IsDriveSelectionActivated)
                                {
                                    IsDriveSelectionActivated = true;
                                }
                                HasSelectedDriveEnoughSpace = false;
                                return;
                            }

                            //Drive is available now.
                            //If drive has enough free space
                            if (selectedDrive.AvailableFreeSpace >= this.FreeSpaceRequired)
                            {
                                // AvailableFreeSpace respects per-user quotas, while the grid
                                // shows TotalFreeSpace, so a listed drive can still fail this
                                // check. Equal passes: with 5 GB required, 5 GB available is
                                // accepted and 4.9 GB is not. The message carries the session-only
                                // flag and the live DriveInfo, and is sent before DialogResult so
                                // receivers act before the dialog closes.
                                MessengerInstance.Send(new NewDriveLocationForScanChangedMessage(_isDriveSelectedForThisSession, selectedDrive));
                                DialogResult = true;
                            }
                            //Not enough free space
                            else
                            {
                                if (!IsDriveSelectionActivated)
                                {
                                    IsDriveSelectionActivated = true;
                                }
                                HasSelectedDriveEnoughSpace = false;
                            }
                        }
                        catch { }
                    }
                    ));
            }
        }

        /// <summary>
        /// Command to set on button cancel.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                // Cancelling during a device backup first awaits cancellation of the step that
                // runs it, then reports the backup stopped, then returns to the first tab and
                // closes with false. Without a running backup, only the last two happen.
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(async () =>
                {
                    var shellViewModel = ServiceLocator.Current.GetInstance<ShellViewModel>();

                    if (shellViewModel.IsDeviceBackupInProgress)
                    {
                        TabStepViewModelBase stepToStop = null;
                        // Steps are found by name. The iOS and incremental-backup tabs share
                        // "RecoverFromIosStep4", and the backup tab uses
                        // "RecoverFromIosBackupStep3". A renamed step leaves stepToStop null, so
                        // nothing is cancelled but the stopped message is still sent.
                        if (shellViewModel.CurrentTab is Tabs.RecoverFromIos.TabViewModel || shellViewModel.CurrentTab is Tabs.RecoverFromIncrementalBackup.TabViewModel) //recover from ios
                        {
                            stepToStop =
                                (shellViewModel.CurrentTab as TabWithStepsViewModelBase).Steps.FirstOrDefault(
                                    x => x.StepName == "RecoverFromIosStep4");
                        }
                        else if (shellViewModel.CurrentTab is Tabs.RecoverFromIosBackup.TabViewModel) // recover from ios backup
                        {
                            stepToStop =
                                (shellViewModel.CurrentTab as TabWithStepsViewModelBase).Steps.FirstOrDefault(
                                    x => x.StepName == "RecoverFromIosBackupStep3");
                        }
                        if (stepToStop != null)
                        {
                            await stepToStop.OnStepCancelTask();
                        }

                        // Sent even when no step matched.
                        MessengerInstance.Send(new DownloadOrDeviceBackupProgressMessage(false));
                    }

                    shellViewModel.GoToFirstTab();
                    DialogResult = false;
                }));

            }
        }

        /// <summary>
        /// Show's drive selection UI updating SelectedDrives grid with available drives.
        /// </summary>
        public ICommand ShowDriveSelectionUICommand
        {
            get
            {
                return _showDriveSelectionUICommand ?? (_showDriveSelectionUICommand = new RelayCommand(() =>
                {
                    // Only reveals the grid. The drive list itself is loaded in the constructor
                    // and by refresh.
                    if (!_isDriveSelectionActivated)
                    {
                        IsDriveSelectionActivated = true;
                    }
                }));
            }
        }

        /// <summary>
        /// Refresh drive list
        /// </summary>
        public ICommand RefreshDriveListCommand
        {
            get
            {
                return _refreshDriveListCommand ?? (_refreshDriveListCommand = new RelayCommand(() =>
                {
                    // Clearing first makes bound views drop the old items before the new list
                    // arrives. Keys restart at 0, so the same SelectedDrive may now refer to a
                    // different drive or to none.
                    DrivesAvailable = null;
                    DrivesAvailable = GetDataSource();
                }));
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Creates the dialog ViewModel and loads available drives
        /// </summary>
        /// <param name="logger"></param>
        public NotEnoughFreeSpacePopupViewModel(ILogger logger)
            : base(logger)
        {
            // Starts with the grid hidden and no warning. The drive list is taken once here, so it
            // reflects the drives present when the dialog is created.
            IsDriveSelectionActivated = false;
            HasSelectedDriveEnoughSpace = true;
            DrivesAvailable = GetDataSource();
        }

        /// <summary>
        /// Retrieves available drives's info and inserts it in a dictionary.
        /// </summary>
        /// <returns></returns>
        private Dictionary<int, DriveDataInfo> GetDataSource()
        {
            Dictionary<int, DriveDataInfo> drivesInfo = new Dictionary<int, DriveDataInfo>();
            // Never returns null. On any failure the error is logged and an empty dictionary is
            // returned.
            try
            {
                List<DriveDataInfo> drives = GetAvailableDrives();
                int i = 0;
                foreach (DriveDataInfo drive in drives)
                {
                    drivesInfo.Add(i, drive);
                    i = i + 1;
                }

            }
            catch (Exception ex)
            {
                _logger.ErrorException(ex.Message, ex);
            }

            return drivesInfo;
        }

        /// <summary>
        /// Retrieves available ready drives's.
        /// </summary>
        /// <returns></returns>
        private List<DriveDataInfo> GetAvailableDrives()
        {
            // A drive that throws while being read is skipped alone, and the rest are still
            // listed.
            List<DriveDataInfo> drivesData = new List<DriveDataInfo>();
            DriveInfo[] drives = System.IO.DriveInfo.GetDrives();
            foreach (var drive in drives)
            {
                try
                {
                    // Volume label and free space can only be read on a ready drive, for example
                    // not an empty card reader.
                    if (drive.IsReady)
                    {
                        // A drive with no free space at all is never offered.
                        if (drive.TotalFreeSpace == 0)
                        {
                            continue;
                        }
                        drivesData.Add(new DriveDataInfo(drive.Name, drive.VolumeLabel, drive.TotalFreeSpace));
                    }
                }
                catch (Exception)
                {
                }
            }
            return drivesData;
        }
        #endregion
    }


}
