/*
 * Holds one stored file's name, full path, byte size, content type, and creation and modification
 * times as unsigned numbers.
 */
using ZALNETRO.Enums;

namespace ZALNETRO.DiskScanLib.Data
{
    public class DiscoveredFile
    {
        public ulong DateCreation { get; set; }
        public ulong DateModification { get; set; }
        public long FileSize { get; set; }
        public string Filename { get; set; }
        public string FilePath { get; set; }
        public ContentType ContentType { get; set; }
    }
}
