/*
 * Declares the two events shared by the recovery and retrieval library wrappers: items found and
 * scan status changed.
 */
using System;
using ZALNETRO.RecoveryLib.EventArgs;

namespace ZALNETRO.RecoveryLibWrapper
{
    public interface ICommonLibrary
    {
        event EventHandler<ItemsExtractedEventArgs> ItemsFound;

        event EventHandler<ScanStatusChangedEventArgs> ItemsScanStatusChanged;
    }
}
