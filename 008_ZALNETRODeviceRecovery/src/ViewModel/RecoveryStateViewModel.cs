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
        public RecoveryStateViewModel(ILogger logger) : base(logger)
        {
        }

        public Device Device { get; set; }

        public ScanDescription ScanDescription { get; set; }

        public DirectoryInfo BackupLocation { get; set; }

        public DirectoryInfo NonEncryptedBackupLocation { get; set; }
    }
}
