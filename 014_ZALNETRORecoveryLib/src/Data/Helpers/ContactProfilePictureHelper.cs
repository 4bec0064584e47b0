using ED.Shared.Data;
using ZALNETRO.Apple.Common.Utils;
using RecoveryLibWrapper = ZALNETRO.Enums.RecoveryLibWrapper;
using ZALNETRO.Utils;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace ZALNETRO.RecoveryLib.Data.Helpers
{
    /// <summary>
    /// ContactProfilePictureHelper
    /// </summary>
    public class ContactProfilePictureHelper
    {
        /// <summary>
        /// Folder names under the scan folder are fixed strings; saved scans and readers locate the
        /// pictures by these exact names, so renaming them orphans earlier output.
        /// </summary>
        private static readonly string ContactProfilePicturesMainFolder = "contact_profil_pictures";
        private static readonly string WhatsAppContactProfilePicturesMainFolder = "whatsapp_profil_pictures";

        #region Public static methods 

        /// <summary>
        /// Create the "contact_profil_pictures" folder in the scan folder
        /// </summary>
        /// <param name="outputDirPath"></param>
        /// <returns></returns>
        public static bool CreateContactProfilePicturesFolder(string outputDirPath)
        {
            // Any IO failure (bad path, no permission) is swallowed and reported only as false.
            try
            {
                // An existing folder counts as success, so the call can be repeated for every scan
                // without error.
                if (Directory.Exists(Path.Combine(outputDirPath, ContactProfilePicturesMainFolder)))
                {
                    return true;
                }

                Directory.CreateDirectory(Path.Combine(outputDirPath, ContactProfilePicturesMainFolder));

                return true;
            }
            catch
            {

            }

            return false;
        }

        /// <summary>
        /// Create the "whatsapp_profil_pictures" folder in the scan folder
        /// </summary>
        /// <param name="outputDirPath"></param>
        /// <returns></returns>
        public static bool CreateWhatsAppContactProfilePicturesFolder(string outputDirPath)
        {
            // Same pattern as the contact folder: exceptions become a false return.
            try
            {
                if (Directory.Exists(Path.Combine(outputDirPath, WhatsAppContactProfilePicturesMainFolder)))
                {
                    return true;
                }

                Directory.CreateDirectory(Path.Combine(outputDirPath, WhatsAppContactProfilePicturesMainFolder));

                return true;
            }
            catch
            {

            }

            return false;
        }   

        /// <summary>
        /// Handle the meida data of the current blob and decide where to save the media and copy the media to the fitting folder it needs to be
        /// </summary>
        /// <param name="backupPath"></param>
        /// <param name="scanPath"></param>
        /// <param name="blobPictureData"></param>
        /// <param name="rowId"></param>
        /// <param name="FinalMediaPathAfterCopy"></param>
        /// <returns></returns>
        public static bool HandleContactBookFile(string backupPath,
                                                 string scanPath,
                                                 byte[] blobPictureData,
                                                 long rowId,
                                                 out string FinalMediaPathAfterCopy)
        {
            // The out path stays null on every failing return, so callers can test it as well as
            // the result.
            FinalMediaPathAfterCopy = null;

            if (string.IsNullOrEmpty(backupPath))
            {
                return false;   
            }

            if (string.IsNullOrEmpty(scanPath))
            {
                return false;
            }

            // A null blob is not checked here and throws before the try block; only an empty array
            // returns false.
            if (blobPictureData.Length == 0)
            {
                return false;
            }

            // The folder is created again here, so this method does not depend on
            // CreateContactProfilePicturesFolder having run first.
            var contactProfilePictureSaveFolderPath = Path.Combine(scanPath, ContactProfilePicturesMainFolder);

            try
            {
                // Create the contact_profil_pictures folder if it does't exist yet
                if (!Directory.Exists(contactProfilePictureSaveFolderPath))
                {
                    Directory.CreateDirectory(contactProfilePictureSaveFolderPath);
                }

                // Pattern for the magic bytes of a JPEG
                var JPEG_PATTERN = new byte[] { 0xFF, 0xD8, 0xFF, 0xE0, 0x00, 0x10, 0x4A, 0x46, 0x49, 0x46 };

                // Check if the blob data is a JPEG
                if (!blobPictureData.Take(10).SequenceEqual(JPEG_PATTERN))
                {
                    // Blobs in any other image format are skipped, not written.
                    return false;
                }

                // Construct the ouput path for the file
                FinalMediaPathAfterCopy = Path.Combine(contactProfilePictureSaveFolderPath,
                                                       "ContactProfilePic_" + rowId + ".jpg");

                File.WriteAllBytes(FinalMediaPathAfterCopy, blobPictureData);

                return true;
            }
            catch(Exception ex)
            {
                Debug.WriteLine("Could not write ContactProfilePisture to blob data: " + ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Resolve the real path of the ContacProfilePicture used by WhatsApp
        /// </summary>
        /// <param name="backupPath"></param>
        /// <param name="scanType"></param>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static MessageContactProfilePictureDescriptor ResolveSHA1AttachmentFile(string backupPath,
                                                                                RecoveryLibWrapper.ScanType scanType,
                                                                                string filename)
        {
            // Each entry pairs a backup hash with the suffix it was computed for; null marks the
            // bare file name.
            var HashesListWithExtions = new List<KeyValuePair<string, string>>();

            // Only the WhatsApp manual scan type is handled; every other scan type returns null.
            if (scanType == RecoveryLibWrapper.ScanType.WhatsApp)
            {
                if (string.IsNullOrEmpty(backupPath))
                {
                    return null;
                }

                if (string.IsNullOrEmpty(filename))
                {
                    return null;
                }

                try
                {
                    // The name is always hashed with a leading dash, so "abc" and "-abc" give the
                    // same three hashes.
                    if (!filename.StartsWith("-"))
                    {
                        filename = "-" + filename;
                    }

                    // The backup file ID is the SHA1 of the domain string joined to the relative
                    // name, so the three variants below are tried as candidates; none is checked
                    // for existence here.
                    var calculatedHashFile = Sha1Utils.SHA1HashStringForUTF8String("AppDomainGroup-group.net.whatsapp.WhatsApp.shared" + filename);

                    HashesListWithExtions.Add(new KeyValuePair<string, string>(calculatedHashFile, null));

                    var calculatedHashFileThumb = Sha1Utils.SHA1HashStringForUTF8String("AppDomainGroup-group.net.whatsapp.WhatsApp.shared" + filename + ".thumb");

                    HashesListWithExtions.Add(new KeyValuePair<string, string>(calculatedHashFileThumb, ".thumb"));

                    var calculatedHashFileJpg = Sha1Utils.SHA1HashStringForUTF8String("AppDomainGroup-group.net.whatsapp.WhatsApp.shared" + filename + ".jpg");

                    HashesListWithExtions.Add(new KeyValuePair<string, string>(calculatedHashFileJpg, ".jpg"));

                    var mediaDescriptor = new MessageContactProfilePictureDescriptor(filename, HashesListWithExtions);

                    return mediaDescriptor;
                }
                catch
                {

                }
            }

            return null;
        }

        /// <summary>
        /// Method for handling the WhatsApp contact profile picture files and add it the correct folder
        /// </summary>
        /// <param name="backupPath"></param>
        /// <param name="scanPath"></param>
        /// <param name="iOSversion"></param>
        /// <param name="contactProfileSha1"></param>
        /// <param name="extension"></param>
        /// <param name="FinalContactProfilePathAfterCopy"></param>
        /// <returns></returns>
        public static bool HandleWhatsappContactBookFile(string backupPath,
                                                         string scanPath,
                                                         string iOSversion,
                                                         string contactProfileSha1,
                                                         string extension,
                                                         out string FinalContactProfilePathAfterCopy)
        {
            // Null on every failing return, as in HandleContactBookFile.
            FinalContactProfilePathAfterCopy = null;

            if (string.IsNullOrEmpty(backupPath))
            {
                return false;
            }

            if (string.IsNullOrEmpty(scanPath))
            {
                return false;
            }

            if (string.IsNullOrEmpty(contactProfileSha1))
            {
                return false;
            }

            Version parsedIosVersion;

            // Only the major part of the parsed version selects the backup folder layout, so
            // "12.4.1" and "12.0" resolve the same way.
            if (!Version.TryParse(iOSversion, out parsedIosVersion))
            {
                return false;
            }

            var contactProfilePictureSaveFolderPath = Path.Combine(scanPath, WhatsAppContactProfilePicturesMainFolder);

            try
            {
                // Create the whatsapp_contact_profil_pictures folder if it does't exist yet
                if (!Directory.Exists(contactProfilePictureSaveFolderPath))
                {
                    Directory.CreateDirectory(contactProfilePictureSaveFolderPath);
                }

                // Construct the ouput path for the file
                FinalContactProfilePathAfterCopy = Path.Combine(scanPath, WhatsAppContactProfilePicturesMainFolder);

                // The extension comes with its dot (".jpg", ".thumb"); an empty extension leaves
                // the hash as the bare file name.
                if (!string.IsNullOrEmpty(extension))
                {
                    FinalContactProfilePathAfterCopy = Path.Combine(FinalContactProfilePathAfterCopy, contactProfileSha1 + extension);
                }
                else
                {
                    FinalContactProfilePathAfterCopy = Path.Combine(FinalContactProfilePathAfterCopy, contactProfileSha1);
                }

                // File.Copy without overwrite throws when the target already exists, which ends up
                // as a false return with FinalContactProfilePathAfterCopy still set to the target
                // path.
                File.Copy(Path.Combine(backupPath, parsedIosVersion.Major.ResolveIOSBackupFolderStructure(contactProfileSha1)), FinalContactProfilePathAfterCopy);

                return true;
            }
            catch (Exception ex)
            {
                Debug.WriteLine("Could not copy ContactProfilePicture to output folder: " + ex.Message);
            }

            return false;
        }

        #endregion
    }
}
