using System;

namespace ED.Shared.Data
{
    /// <summary>
    /// Describes a message attachment as named in the backup, with the SHA1 used to find its copy
    /// there.
    /// </summary>
    [Serializable]
    [ProtoBuf.ProtoContract]
    public class MessageAttachementDescriptor
    {
        #region Filename
        [ProtoBuf.ProtoMember(3)]
        public string Filename { get; set; }
        #endregion

        #region FileExtension
        [ProtoBuf.ProtoMember(4)]
        public string FileExtension { get; set; }
        #endregion

        #region SHA1FromFilename
        [ProtoBuf.ProtoMember(5)]
        public string SHA1FromFilename { get; set; }
        #endregion

        #region MediaHasBeenSuccessfulyExtractedFromBackup
        /// <summary>
        /// This bool represents wheather the MessageAttachment with this SHA1FromFilename (infered from the Filename) 
        /// has been sucessfully extracted or not  from the iOS backup file repository. 
        /// It defaults to false it is up the user of this class to set it to true if needed.
        /// </summary>
        [ProtoBuf.ProtoMember(6)]
        public bool MediaHasBeenSuccessfulyExtractedFromBackup { get; set; }
        #endregion

        /// <summary>
        /// Parsless constructor 
        /// </summary>
        public MessageAttachementDescriptor() { }

        /// <summary>
        /// Constructor providing all values
        /// </summary>
        /// <param name="filename">Source File name</param>
        /// <param name="fileextention">Source File extension</param>
        /// <param name="sha1fromfilename">Inferred SHA1 hash when iOS device was backedup</param>
        public MessageAttachementDescriptor(string filename, string fileextention, string sha1fromfilename)
        {
            Filename = filename;
            FileExtension = fileextention;
            SHA1FromFilename = sha1fromfilename;
            // Starts false; callers set it once extraction succeeds.
            MediaHasBeenSuccessfulyExtractedFromBackup = false;
        }

    }
}
