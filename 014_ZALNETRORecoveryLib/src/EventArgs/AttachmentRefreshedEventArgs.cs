/*
 * Event payload carrying items of one scan type, with a flag telling the receiver whether to show
 * or refresh them. All values are fixed in the constructor. The list is stored by reference, so
 * later changes to the caller's list show through.
 */
using System;
using System.Collections.Generic;
using ED.Shared.Data;
using RecoveryLibWrapper = ZALNETRO.Enums.RecoveryLibWrapper;

namespace ZALNETRO.RecoveryLib.EventArgs
{
    public class AttachmentRefreshedEventArgs : System.EventArgs
    {
        public RecoveryLibWrapper.ScanType ScanType { get; private set; }
        public List<BasicData> Items { get; private set; }
        public ActionAttachmentEnum ActionAttachment { get; private set; }

        public enum ActionAttachmentEnum { Show,Refresh };

        public AttachmentRefreshedEventArgs(RecoveryLibWrapper.ScanType scanType, ActionAttachmentEnum actionAttachment, List<BasicData> items)
        {
            ScanType = scanType;
            ActionAttachment = actionAttachment;
            Items = items;
        }

    }
}
