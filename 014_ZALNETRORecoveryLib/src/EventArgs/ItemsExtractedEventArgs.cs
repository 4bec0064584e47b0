/*
 * Payload reporting items of one scan type that were extracted for a scan, with a flag for whether
 * they were recovered. It derives from DeferredEventArgs rather than plain System.EventArgs. All
 * values are fixed at construction.
 */
using System;
using System.Collections.Generic;
using ED.Shared.Data;
using RecoveryLibWrapper = ZALNETRO.Enums.RecoveryLibWrapper;
using ZALNETRO.Utils.DefferedEvent;

namespace ZALNETRO.RecoveryLib.EventArgs
{
    public class ItemsExtractedEventArgs : DeferredEventArgs
    {
        public Guid ScanId { get; private set; }
        public bool IsRecovered { get; private set; }
        public RecoveryLibWrapper.ScanType ScanType { get; private set; }
        public List<BasicData> Items { get; private set; }


        public ItemsExtractedEventArgs(Guid scanId, bool isRecovered, RecoveryLibWrapper.ScanType scanType, List<BasicData> items)
        {
            ScanId = scanId;
            IsRecovered = isRecovered;
            ScanType = scanType;
            Items = items;
        }

    }
}
