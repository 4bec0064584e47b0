/*
 * Payload naming a scan type and its items for a profile picture refresh. Unlike the neighbouring
 * event arguments, it does not derive from System.EventArgs.
 */
using System.Collections.Generic;
using ED.Shared.Data;
using RecoveryLibWrapper = ZALNETRO.Enums.RecoveryLibWrapper;

namespace ZALNETRO.RecoveryLib.EventArgs
{
    public class RefreshContactProfilePictureEventArgs
    {
        public RecoveryLibWrapper.ScanType ScanType { get; private set; }
        public List<BasicData> Items { get; private set; }

        public RefreshContactProfilePictureEventArgs(RecoveryLibWrapper.ScanType scanType, List<BasicData> items)
        {
            ScanType = scanType;
            Items = items;
        }

    }
}
