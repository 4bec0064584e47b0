/*
 * Describes a media file by several name fields and a folder, plus a flag for whether it was
 * extracted from the backup. It can be serialized by BinaryFormatter and by protobuf under tags 3
 * to 7.
 */
using System;
using ProtoBuf;

namespace ED.Shared.Data
{
    /// <summary>
    /// Tags start at 3.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class MediaDescriptor
    {
        [ProtoMember(3)]
        public string Filename { get; set; }
        [ProtoMember(4)]
        public string SHA1FromFilename { get; set; }
        [ProtoMember(5)]
        public string ThumbnailSHA1FromFilename { get; set; }
        [ProtoMember(7)]
        public string FolderPathName { get; set; }

        [ProtoMember(6)]
        public bool MediaHasBeenSuccessfulyExtractedFromBackup { get; set;}

        public MediaDescriptor()
        {
        }

        public MediaDescriptor(string filename, string sha1fromfilename, string thumbnailSHA1FromFilename, string folderPathName)
        {
            Filename = filename;
            SHA1FromFilename = sha1fromfilename;
            ThumbnailSHA1FromFilename = thumbnailSHA1FromFilename;
            FolderPathName = folderPathName;
            // A new descriptor starts as not extracted.
            MediaHasBeenSuccessfulyExtractedFromBackup = false;
        }
    }
}
