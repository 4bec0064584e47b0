/*
 * Holds a recovered video file entry, or a folder, that can be serialized with protobuf-net. The
 * detailed constructor parses the creation date, clears Path for folders, sets DataSize equal to
 * FileSize and derives Name from Path when no name is given. Unlike Photo, Path has a private
 * setter, so outside code cannot change it after construction.
 */
using ProtoBuf;
using System;


namespace ZALNETRO.RecoveryLib.Data
{
    [Serializable, ProtoContract]
    public class Video : BasicData
    {
        #region Properties

        [ProtoMember(3)]
        public string Name { get; protected set; }

        #region metadata

        [ProtoMember(4)]
        public DateTime? CreatedAt { get; private set; }

        [ProtoMember(5)]
        public bool IsFolder { get; private set; }

        [ProtoMember(6)]
        public long? ParentId { get; private set; }

        [ProtoMember(7)]
        public string Path { get; private set; }

        [ProtoMember(8)]
        public long FileSize { get; set; }
        #endregion

        [ProtoMember(9)]
        public string ThumbnailPath { get; set; }

        [ProtoMember(10)]
        public ZALNETRO.Enums.ContentType ContentType { get; set; }
        #endregion

        /// <summary>
        /// FileSize is 0 at this point, so DataSize starts at 0 and is not updated when FileSize is
        /// assigned later during deserialization.
        /// </summary>
        public Video()
        {
            this.DataSize = (ulong)this.FileSize;
        }

        public Video(long id,
            bool isRemoved,
            string name,
            string createdAt,
            bool isFolder,
            string path,
            long? parentId,
            long fileSize,
            string folderName,
            Enums.ContentType contentType) : base(id, isRemoved)
        {
            DateTime result;
            if (!string.IsNullOrEmpty(createdAt) &&
                DateTime.TryParse(createdAt, out result))
            {
                this.CreatedAt = result;
            }
            else
            {
                // Empty or unparsable text yields 1970-01-01, so CreatedAt is non-null after this
                // constructor.
                this.CreatedAt = new DateTime(1970, 1, 1);
            }

            this.IsFolder = isFolder;
            this.ParentId = parentId;
            this.FileSize = fileSize;
            this.DataSize = (ulong)this.FileSize;
            // Folders and empty paths both store null, so Path ends up either a non-empty string
            // or null.
            this.Path = this.IsFolder || string.IsNullOrEmpty(path) ? null : path;

            // Falls back to the file name of Path only when no name was given; e.g. null name and
            // path clips/a.mp4 give a.mp4, while a folder keeps its given name.
            this.Name = string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(this.Path)
                ? System.IO.Path.GetFileName(this.Path)
                : name;
            this.FolderName = folderName;
            this.ContentType = contentType;
        }

        /// <summary>
        /// XORs the Name and Path hashes, using the constants 1 and 2 for empty values, so two
        /// entries with neither value hash to 3.
        /// </summary>
        public override int GetHashCode()
        {
            var nameHash = string.IsNullOrEmpty(this.Name) ? 1 : this.Name.GetHashCode();
            var pathHash = string.IsNullOrEmpty(this.Path) ? 2 : this.Path.GetHashCode();

            return nameHash ^
                   pathHash;
        }
    }
}
