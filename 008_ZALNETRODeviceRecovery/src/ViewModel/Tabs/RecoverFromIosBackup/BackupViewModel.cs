/*
 * Holds the details of one iOS backup for display. Every member is a plain auto-property except
 * Size, which goes through Set and so notifies bound views when it changes.
 */
using System;
using GalaSoft.MvvmLight;
using ZALNETRO.MVVM.ViewModel;
using ZALNETRO.RecoveryLib.Data;
using ZALNETRO.UIComponents.Extensions;

namespace ZALNETRO.DeviceRecovery.ViewModel.Tabs.RecoverFromIosBackup
{
    public class BackupViewModel : CommonViewModel
    {
        private ulong _size;

        public BackupViewModel(Ninject.Extensions.Logging.ILogger logger)
            : base(logger)
        {
        }

        public string BackupName { get; set; }
        public string Device { get; set; }
        public DateTime Date { get; set; }
        public string SerialNumber { get; set; }
        public bool IsEncrypted { get; set; }
        public ScanDescription ScanDescription { get; set; }

        /// <summary>
        /// Set stores the new value and raises PropertyChanged only when it differs from the
        /// current one.
        /// </summary>
        public ulong Size
        {
            get { return _size; }
            set { Set(() => Size, ref _size, value); }
        }

        public string SoftwareVersion { get; set; }
    }
}
