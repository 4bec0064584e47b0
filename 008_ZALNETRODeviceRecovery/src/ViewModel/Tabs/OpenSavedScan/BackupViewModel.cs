/*
 * Holds the description of one saved backup or scan so the step view models can receive it as
 * their navigation state. Only Size raises change notifications, through the base class's Set; the
 * other members are plain auto-properties.
 */
using System;
using Ninject;
using ZALNETRO.RecoveryLib.Data;
using ED.Shared.Utils;
using ZALNETRO.MVVM.ViewModel;
using Ninject.Extensions.Logging;

namespace ZALNETRO.DeviceRecovery.ViewModel.Tabs.OpenSavedScan
{
    public class BackupViewModel : CommonViewModel
    {
        private ulong _size;

        public BackupViewModel(ILogger logger) : base(logger)
        {

        }

        public ScanType Type { get; set; }

        public string Udid { get; set; }

        public String ScannedItem { get; set; }

        public string ScanSource { get; set; }

        public String SoftwareVersion { get; set; }

        public ulong Size
        {
            get { return _size; }
            set { Set(() => Size, ref _size, value); }
        }

        public DateTime Date { get; set; }

        public ScanDescription ScanDescription { get; set; }
    }
}
