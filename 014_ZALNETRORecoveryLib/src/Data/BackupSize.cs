/*
 * Pairs a scan identifier with a size value and has no behaviour.
 */
using System;
namespace ZALNETRO.RecoveryLib.Data
{
    public class BackupSize
    {
        public Guid ScanId { get; set; }
        public ulong Size { get; set; }
    }
}
