/*
 * Describes one video file or folder entry with the same shape as Photo. The constructor parses
 * the creation date, drops the path for folders, falls back to the path's file name for a missing
 * name and copies the file size into DataSize. GetHashCode keys on the name and, when available,
 * the descriptor's SHA1FromFilename.
 */
using ED.Shared.Data.Interfaces;
using ZALNETRO.Enums;
using System;
using System.Globalization;
using System.IO;

namespace ED.Shared.Data
{
    [Serializable]
    [ProtoBuf.ProtoContract]
    public class Video : BasicData, IMediaDataType
    {
        #region Name

        [ProtoBuf.ProtoMember(3)]
        public string Name { get; protected set; }

        #endregion

        #region Date

        [ProtoBuf.ProtoMember(4)]
        public DateTime? CreatedAt { get; private set; }

        #endregion

        #region IsFolder

        [ProtoBuf.ProtoMember(5)]
        public bool IsFolder { get; private set; }

        #endregion

        #region ParentId

        [ProtoBuf.ProtoMember(6)]
        public long? ParentId { get; private set; }

        #endregion

        #region Path

        [ProtoBuf.ProtoMember(7)]
        public string Path { get; set; }

        #endregion

        #region FileSize

        [ProtoBuf.ProtoMember(8)]
        public long FileSize { get; set; }

        #endregion

        #region ThumbnailPath

        [ProtoBuf.ProtoMember(9)]
        public string ThumbnailPath { get; set; }

        #endregion

        #region ContentType

        [ProtoBuf.ProtoMember(10)]
        public ContentType ContentType { get; set; }

        #endregion

        #region Descriptor

        [ProtoBuf.ProtoMember(11)]
        public MediaDescriptor MediaDescription { get; set; }

        #endregion


        public Video()
        {
            // FileSize is 0 at this point, so the object starts with DataSize 0.
            DataSize = (ulong)FileSize;
        }


        public Video(long id, bool isRemoved, string name, string createdAt, bool isFolder, string path, long? parentId, long fileSize, string folderName, ContentType contentType)
            :base(id, isRemoved)
        {
            // Database Date Format
            // dd/MM/yyyy hh:mm

            DateTime refDate;
            // Tries the database format first, then the current culture; falls back to
            // 1970-01-01 when the text is empty or does not parse.
            if (!string.IsNullOrEmpty(createdAt)
                && (DateTime.TryParseExact(createdAt, "dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture, DateTimeStyles.None, out refDate)
                    || DateTime.TryParse(createdAt, out refDate)))
            {
                // Unlike Photo, only the 24-hour "dd/MM/yyyy HH:mm" form is tried exactly;
                // "05/03/2021" without a time falls through to the current culture, where it may
                // read as day 5 or month 5.
                CreatedAt = refDate;
            }
            else
            {
                // This constructor never leaves CreatedAt null.
                CreatedAt = new DateTime(1970, 1, 1);
            }
            IsFolder = isFolder;
            ParentId = parentId;
            FileSize = fileSize;
            // Set once here from fileSize; later changes to FileSize do not update DataSize.
            DataSize = (ulong)FileSize;

            // Folders and empty paths both end with a null Path.
            Path = IsFolder || string.IsNullOrEmpty(path) ? null : path;

            // Reads the Path property, which is already cleared for folders, so a folder without a
            // name stays nameless.
            Name = (string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(Path))
                ? System.IO.Path.GetFileName(Path)
                : name;

            FolderName = folderName;

            ContentType = contentType;
         
        }

        public override int GetHashCode()
        {
            // Name (1 when empty) XOR the descriptor hash; without a descriptor hash the constant
            // 2 is used, so items hash by name alone.
            if (MediaDescription != null && !string.IsNullOrEmpty(MediaDescription.SHA1FromFilename))
                return (string.IsNullOrEmpty(Name) ? 1 : Name.GetHashCode())
                    ^ (MediaDescription.SHA1FromFilename.GetHashCode());
            else
                return (string.IsNullOrEmpty(Name) ? 1 : Name.GetHashCode())
                    ^ (2);
        }
    }
}
