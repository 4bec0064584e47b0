/*
 * Turns a File record from the service into a photo, video, audio or document type by copying its
 * base properties into a new instance of that subclass. Callers pick the subclass, which lets the
 * kind of media be told apart by type. The four constructors copy the same eleven properties.
 * SDCard has no members.
 */
using ZALNETRO.WcfClient.RecoveryDataServiceReference;

namespace ZALNETRO.MVVM.ViewModel
{
    public class SDCard
    {

    }

    public class SDCardPhoto : File
    {
        /// <summary>
        /// Values are copied once, so later changes to f do not reach this object. A null f throws
        /// NullReferenceException on the first read.
        /// </summary>
        public SDCardPhoto(File f)
        {
            this.DataSize = f.DataSize;
            this.ExtensionData = f.ExtensionData;
            this.FileSize = f.FileSize;
            this.Id = f.Id;
            this.IsFolder = f.IsFolder;
            this.IsRemoved = f.IsRemoved;
            this.Name = f.Name;
            this.CreatedAt = f.CreatedAt;
            this.ParentId = f.ParentId;
            this.Path = f.Path;
            this.ModificationAt = f.ModificationAt;
        }
    }

    public class SDCardVideo : File
    {
        /// <summary>
        /// Same copy as SDCardPhoto. A property added to File must be added to all four
        /// constructors, or it stays at its default.
        /// </summary>
        public SDCardVideo(File f)
        {
            this.DataSize = f.DataSize;
            this.ExtensionData = f.ExtensionData;
            this.FileSize = f.FileSize;
            this.Id = f.Id;
            this.IsFolder = f.IsFolder;
            this.IsRemoved = f.IsRemoved;
            this.Name = f.Name;
            this.CreatedAt = f.CreatedAt;
            this.ParentId = f.ParentId;
            this.Path = f.Path;
            this.ModificationAt = f.ModificationAt;
        }
        /// <summary>
        /// The constructor does not set this, so it is null until assigned.
        /// </summary>
        public string ThumbnailPath { get; set; }
    }

    public class SDCardAudio : File
    {
        public SDCardAudio(File f)
        {
            this.DataSize = f.DataSize;
            this.ExtensionData = f.ExtensionData;
            this.FileSize = f.FileSize;
            this.Id = f.Id;
            this.IsFolder = f.IsFolder;
            this.IsRemoved = f.IsRemoved;
            this.Name = f.Name;
            this.CreatedAt = f.CreatedAt;
            this.ParentId = f.ParentId;
            this.Path = f.Path;
            this.ModificationAt = f.ModificationAt;
        }
    }

    public class SDCardDocument : File
    {
        public SDCardDocument(File f)
        {
            this.DataSize = f.DataSize;
            this.ExtensionData = f.ExtensionData;
            this.FileSize = f.FileSize;
            this.Id = f.Id;
            this.IsFolder = f.IsFolder;
            this.IsRemoved = f.IsRemoved;
            this.Name = f.Name;
            this.CreatedAt = f.CreatedAt;
            this.ParentId = f.ParentId;
            this.Path = f.Path;
            this.ModificationAt = f.ModificationAt;
        }
    }
}
