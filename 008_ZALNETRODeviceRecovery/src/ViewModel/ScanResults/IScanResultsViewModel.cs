using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using ED.Shared.ScanItems.Base;
using ZALNETRO.DeviceRecovery.ViewModel.Tabs;
using ZALNETRO.Enums;

namespace ZALNETRO.DeviceRecovery.ViewModel.ScanResults
{
    /// <summary>
    /// The results of one scan (a new one per scan): the data-type tree, the counts and sizes the
    /// export and restore screens read, and the scan's start, stop and cancel.
    /// </summary>
    public interface IScanResultsViewModel
    {
        /// <summary>The tree roots: the scan report, whose Items are the data types.</summary>
        ObservableCollection<ScanItemsViewModelBase> Items { get; }

        /// <summary>Every data-type list of the tree, sub folders included.</summary>
        IEnumerable<ScanItemsViewModelBase> AllScannedItems { get; }

        ScanItemsViewModelBase CurrentItem { get; set; }

        RecoveryStateViewModel RecoveryState { get; }

        bool IsScanRunning { get; }

        bool IsOpenSavedScanMode { get; }

        bool IsScanHasBeenStopedByUser { get; }

        /// <summary>The current list holds a type the restore can put back on the device.</summary>
        bool IsRecoverableDataTabSelected { get; }

        int SelectedItemsCountInt { get; }

        string SelectedItemsSize { get; }

        string CurrentItemsSize { get; }

        string TotalItemsSize { get; }

        string SelectedItemsSizeForRestore { get; }

        string CurrentItemsSizeForRestore { get; }

        string TotalItemsSizeForRestore { get; }

        ulong SelectedItemsSizeOnDisk { get; }

        ulong CurrentItemsSizeOnDisk { get; }

        ulong TotalItemsSizeOnDisk { get; }

        /// <summary>Builds the tree for RecoveryState's scan and starts it, or reads the saved scan.</summary>
        void Init(TabWithStepsViewModelBase tab);

        /// <summary>Records the source and OS version of the backup about to be made for the scan.</summary>
        Task PreInit(BackupSource scanSource, string deviceOsVersion);

        /// <summary>Ends the scan and keeps what it found.</summary>
        Task StopScanning();

        /// <summary>Abandons the scan.</summary>
        Task CancelScanning();
    }
}
