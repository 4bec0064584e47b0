using ZALNETRO.MVVM.ViewModel;
using Ninject.Extensions.Logging;
using System.Collections.Generic;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using MvvmDialogs;

namespace ZALNETRO.DeviceRecovery.ViewModel.Popups
{
    /// <summary>
    /// ViewModel for dialog Not enough free space for export
    /// </summary>
    public sealed class NotEnoughFreeSpaceForExportPopupViewModel : CommonDialogViewModel, IModalDialogViewModel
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
        /// Only the OK command is exposed. DriveName, FreeSpaceRequiredStr and FreeSpaceRequired
        /// are plain auto-properties and raise no change notification, so set them before the
        /// dialog is shown.
        /// </summary>
        private ICommand _closeWindowCommand;
        private ICommand _cancelCommand;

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
                        // OK closes with true. Unlike the not-enough-free-space dialog, no drive
                        // is picked here.
                        DialogResult = true;
                    }));
            }
        }

        /// <summary>
        /// Creates the dialog ViewModel
        /// </summary>
        /// <param name="logger"></param>
        public NotEnoughFreeSpaceForExportPopupViewModel(ILogger logger)
            : base(logger)
        {
        }
    }
}
