/*
 * Bundles a KeyValuePair of one scan type and its list of scan-item view models with a
 * RecoveryStateViewModel. Both are stored as given, so the list is the caller's own instance and
 * later changes to it stay visible to receivers.
 */
using ZALNETRO.DeviceRecovery.ViewModel;
using ED.Shared.Data;
using ED.Shared.ScanItems.Base;
using ZALNETRO.Enums;
using System.Collections.Generic;

namespace ZALNETRO.DeviceRecovery.Messages
{
    class UploadToBackupDataToSendMessage
    {
        public KeyValuePair<Enums.RecoveryLibWrapper.ScanType, List<ScanItemWithChildrenViewModelBase<BasicData>>> Data { get; private set; }
        public RecoveryStateViewModel RecoveryStateViewModel { get; private set; }

        public UploadToBackupDataToSendMessage(KeyValuePair<Enums.RecoveryLibWrapper.ScanType, List<ScanItemWithChildrenViewModelBase<BasicData>>> data, RecoveryStateViewModel recoveryStateViewModel)
        {
            Data = data;
            RecoveryStateViewModel = recoveryStateViewModel;
        }
    }
}
