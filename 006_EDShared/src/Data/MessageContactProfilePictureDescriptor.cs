using System;
using System.Collections.Generic;

namespace ED.Shared.Data
{

    /// <summary>
    /// Describes a contact picture and the key/value pairs used to locate it in the backup.
    /// </summary>
    [Serializable]
    [ProtoBuf.ProtoContract]
    public class MessageContactProfilePictureDescriptor
    {
        #region Filename
        [ProtoBuf.ProtoMember(3)]
        public string Filename { get; set; }
        #endregion

        #region CachedPropertyElements
        [ProtoBuf.ProtoMember(4)]
        public List<KeyValuePair<string, string>> ContactProfilePictureElements { get; set; }
        #endregion

        #region MediaHasBeenSuccessfulyExtractedFromBackup
        [ProtoBuf.ProtoMember(5)]
        public bool ProfilePictureHasBeenSuccessfulyExtractedFromBackup { get; set; }
        #endregion

        /// <summary>
        /// Parsless constructor 
        /// </summary>
        public MessageContactProfilePictureDescriptor() { }

        /// <summary>
        /// Constructor providing all values
        /// </summary>
        /// <param name="filename">Source filename of Contact profile image for iOS UIImage</param>
        /// <param name="contactProfilePictureElements">a collection of string value pairs used to identify the file to be downloaded</param>
        public MessageContactProfilePictureDescriptor(string filename, List<KeyValuePair<string, string>> contactProfilePictureElements)
        {
            Filename = filename;
            // The list is stored as given, not copied, and may be null.
            ContactProfilePictureElements = contactProfilePictureElements;
            // Starts false; callers set it once extraction succeeds.
            ProfilePictureHasBeenSuccessfulyExtractedFromBackup = false;
        }
    }
}
