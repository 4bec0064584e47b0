using ZALNETRO.DeviceRecovery.ViewModel;
using ZALNETRO.DeviceRecovery.ViewModel.ScanResults.ScanItems;
using ZALNETRO.Enums;
using ZALNETRO.RecoveryLib.Data;
using System.Collections.Generic;

namespace ZALNETRO.DeviceRecovery.Messages
{
    /// <summary>
    /// Pairs one scan type with its items. It also carries the recovery state view model that goes
    /// with them.
    /// </summary>
    class UploadToBackupDataToSendMessage
    {
        public KeyValuePair<RecoveryLibWrapper.ScanType, List<ScanItemWithChildrenViewModelBase<BasicData>>> Data { get; private set; }
        public RecoveryStateViewModel RecoveryStateViewModel { get; private set; }

        public UploadToBackupDataToSendMessage(KeyValuePair<RecoveryLibWrapper.ScanType, List<ScanItemWithChildrenViewModelBase<BasicData>>> data, RecoveryStateViewModel recoveryStateViewModel)
        {
            Data = data;
            RecoveryStateViewModel = recoveryStateViewModel;
        }
    }
}
