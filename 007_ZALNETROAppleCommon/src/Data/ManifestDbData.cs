/*
 * Plain mutable record for one entry: identifiers, domain and relative path, flags, raw file
 * bytes, protection class, wrapped and unwrapped keys, and size, with no validation or logic.
 */
using System;

namespace ZALNETRO.Apple.Common.Data
{
    public class ManifestDbData
    {
        public string FileID { get; set; }
        public string Domain { get; set; }
        public string RelativePath { get; set; }
        public int Flags { get; set; }
        public byte[] File { get; set; }
        public int ProtectionClass { get; set; }
        public byte[] EncryptionKeyUnwrapped { get; set; }
        public byte[] EncryptionKeyWrapped { get; set; }
        public int Size { get; set; }
    }
}
