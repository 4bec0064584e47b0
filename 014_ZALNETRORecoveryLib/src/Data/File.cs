/*
 * Represents one folder or file row of a recovery database, with Id and the removed flag kept in
 * RecoveryDataBase. The first constructor builds a folder with no path, dates, size or content
 * type. The second builds a file: it converts path separators, turns Unix timestamps into dates
 * and parses the content type text.
 */
using System;
using ZALNETRO.Enums;
using ZALNETRO.Utils;

namespace ZALNETRO.RecoveryLib.Data
{
    public class File : RecoveryDataBase
    {
        public string Name { get; private set; }

        public DateTime? CreatedAt { get; private set; }

        public DateTime? ModificationAt { get; private set; }

        public bool IsFolder { get; private set; }

        public long? ParentId { get; private set; }

        public string Path { get; private set; }

        public long FileSize { get; set; }

        public ContentType? ContentType { get; private set; }

        /// <summary>
        /// IS_VIDEO_FOLDER_FLAG and FK_SCAN_ID go unused. CONTAINS_RECOVERED_FILES equal to 1 sets
        /// IsRemoved.
        /// </summary>
        public File(long rowid, string FOLDER_NAME, long IS_VIDEO_FOLDER_FLAG, long CONTAINS_RECOVERED_FILES, long? FK_PARENT_FOLDER_ID, long FK_SCAN_ID) : base(rowid, CONTAINS_RECOVERED_FILES)
        {
            Name = FOLDER_NAME;
            CreatedAt = null;
            IsFolder = true;
            ParentId = FK_PARENT_FOLDER_ID;
            ContentType = null;
        }

        public File(long rowid, long RECOVERED_FLAG, string NAME, string PATH, string CONTENT_TYPE,
            long MODIFICATION_DATE, long CREATION_DATE, long FILE_SIZE, long FK_FOLDER_ID) 
            : base(rowid, RECOVERED_FLAG)
        {
            Name = NAME;
            // Forward slashes become backslashes, so "a/b.txt" becomes "a\b.txt". A null PATH
            // stays null.
            Path = PATH?.Replace('/', '\\');
            CreatedAt = TimeUtils.UnixTimeToDateTime(CREATION_DATE);
            IsFolder = false;
            ParentId = FK_FOLDER_ID;
            ModificationAt = TimeUtils.UnixTimeToDateTime(MODIFICATION_DATE);
            FileSize = FILE_SIZE;
            if (string.IsNullOrEmpty(CONTENT_TYPE))
            {
                ContentType = null;
            }
            else
            {
                // An unrecognized value makes Enum.Parse throw, and the catch leaves ContentType
                // null instead of failing the constructor.
                try
                {
                    ContentType = (ContentType) Enum.Parse(typeof(ContentType), CONTENT_TYPE);
                }
                catch
                {
                    ContentType = null;
                }
            }
        }
    }
}
