using System.IO;
using ZALNETRO.AppleDevice.DeviceDetector.Data;
using ZALNETRO.MVVM.ViewModel;
using ZALNETRO.RecoveryLib.Data;
using Ninject.Extensions.Logging;

namespace ZALNETRO.DeviceRecovery.ViewModel
{
    /// <summary>
    /// The device, backup folders and scan description the steps of a recovery share (one per app).
    /// </summary>
    public class RecoveryStateViewModel : CommonViewModel
    {
        private Device _device;
        private ScanDescription _scanDescription;

        public RecoveryStateViewModel(ILogger logger) : base(logger)
        {
        }

        public Device Device
        {
            get => _device;
            set => Set(() => Device, ref _device, value);
        }

        public ScanDescription ScanDescription
        {
            get => _scanDescription;
            set => Set(() => ScanDescription, ref _scanDescription, value);
        }

        public DirectoryInfo BackupLocation { get; set; }

        public DirectoryInfo NonEncryptedBackupLocation { get; set; }
    }
}
