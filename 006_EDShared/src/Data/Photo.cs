/*
 * Describes one media file or folder entry. The constructor normalizes the creation date, clears
 * the path for folders, derives a missing name from the path and sets DataSize from the file size.
 * Message and WhatsappMessage each build one of these for a message's media file, passing the date
 * as "dd/MM/yyyy hh:mm" text. GetHashCode identifies the item by its name plus the descriptor's
 * SHA1FromFilename when that is present.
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
    public class Photo : BasicData, IMediaDataType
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


        /// <summary>
        /// FileSize is still 0 here, so DataSize starts at 0.
        /// </summary>
        public Photo()
        {
            DataSize = (ulong)FileSize;
        }


        public Photo(long id, bool isRemoved, string name, string createdAt, bool isFolder, string path, long? parentId, long fileSize, string folderName, ContentType contentType)
            :base(id, isRemoved)
        {
            // Database Date Format
            // dd/MM/yyyy hh:mm

            DateTime refDate;
            // Callers pass "dd/MM/yyyy hh:mm" text, parsed exactly with the invariant culture; other
            // text falls back to the current culture; failure gives 1970-01-01.
            if (!string.IsNullOrEmpty(createdAt)
                && (DateTime.TryParseExact(createdAt, new[] { "dd/MM/yyyy HH:mm", "dd/MM/yyyy hh:mm", "dd/MM/yyyy" },
                        CultureInfo.InvariantCulture, DateTimeStyles.None, out refDate)
                    || DateTime.TryParse(createdAt, out refDate)))
            {
                // CreatedAt is nullable, but this constructor always gives it a value.
                CreatedAt = refDate;
            }
            else
            {
                CreatedAt = new DateTime(1970, 1, 1);
            }
            IsFolder = isFolder;
            ParentId = parentId;
            FileSize = fileSize;
            // The cast to ulong is unchecked by default, so a negative fileSize would wrap to a
            // very large DataSize.
            DataSize = (ulong)FileSize;

            // A folder never carries a path, and an empty path becomes null, so later code only
            // needs a null test.
            Path = IsFolder || string.IsNullOrEmpty(path) ? null : path;

            // With name empty and path "/media/IMG_0001.JPG", Name becomes "IMG_0001.JPG"; folders
            // have no Path, so their empty name stays as passed.
            Name = (string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(Path))
                ? System.IO.Path.GetFileName(Path)
                : name;

            // FolderName is inherited from the base; the callers shown pass a source label such as
            // "sms" or "whatsApp".
            FolderName = folderName;

            ContentType = contentType;
         
        }

        public override int GetHashCode()
        {
            // Without a descriptor hash the name is XORed with the constant 2, so two items with
            // the same name but different SHA1FromFilename values hash apart only once
            // MediaDescription is filled.
            if (MediaDescription != null && !string.IsNullOrEmpty(MediaDescription.SHA1FromFilename))
                return (string.IsNullOrEmpty(Name) ? 1 : Name.GetHashCode())
                    ^ (MediaDescription.SHA1FromFilename.GetHashCode());
            else
                return (string.IsNullOrEmpty(Name) ? 1 : Name.GetHashCode())
                    ^ (2);
        }
    }
}
