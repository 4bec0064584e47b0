/*
 * Resolves message and WhatsApp attachments in an iOS backup to their hashed backup files and
 * copies them into the scan folder. For Messages the hash is computed from the attachment path.
 * For WhatsApp it is looked up in a static index that Init builds, which maps every trailing path
 * suffix of each manifest entry to that entry. The intended order is Init for the backup, then
 * CreateMessageAttachementsFolder, then ResolveSHA1AttachmentFile and HandleFile for each
 * attachment, and finally ReleaseDataFromManifestDics to drop the index. The index is static, so
 * all callers share it, and it holds every backup initialized since the last release.
 */
using ED.Shared.Data;
using ZALNETRO.Apple.Common.Data;
using ZALNETRO.Apple.Common.Utils;
using RecoveryLibWrapper = ZALNETRO.Enums.RecoveryLibWrapper;
using System;
using System.Collections.Generic;
using System.IO;

namespace ZALNETRO.RecoveryLib.Data.Helpers
{
    /// <summary>
    /// MessageAttachementHelper
    /// </summary>
    public class MessageAttachementHelper
    {
        private static readonly string MessageAttachementsMainFolder = "message_attachments";
        private static readonly string WhatsappAttachementsMainFolder = "whatsapp_attachments";

        /// <summary>
        /// Maps backup path to a second dictionary, which maps path suffix to the manifest entries
        /// ending in that suffix. It is null until the first Init and again after a release.
        /// </summary>
        private static Dictionary<string, Dictionary<string, List<ManifestDbData>>> LstManifestDataForBackup;

        #region ManifestData helper methods

        /// <param name="backupPath"></param>
        /// <param name="manifestData"></param>
        public static void Init(string backupPath, List<ManifestDbData> manifestData)
        {
            // Builds the index for this one backup. Each entry is stored under its full
            // RelativePath and under each tail that follows a '/'. For example, "a/b/c.jpg" is
            // stored under "a/b/c.jpg", "b/c.jpg" and "c.jpg", so a bare file name or a partial
            // path finds it. Entries that share a suffix collect in one list, in manifest order.
            var LstManifestData = new Dictionary<string, List<ManifestDbData>>();

            foreach (var val in manifestData)
            {
                var path = val.RelativePath;

                var begPos = 0;

                while (begPos >= 0)
                {
                    if (LstManifestData.ContainsKey(path))
                    {
                        LstManifestData[path].Add(val);
                    }
                    else
                    {
                        var lstOfManifestData = new List<ManifestDbData>();
                        lstOfManifestData.Add(val);
                        LstManifestData.Add(path, lstOfManifestData);
                    }

                    // The loop ends once no '/' remains, so the last key added is the part after
                    // the last slash. The Substring call keeps everything after the slash that was
                    // found.
                    begPos = path.IndexOf('/');

                    if (begPos >= 0)
                    {
                        path = path.Substring(begPos + 1, path.Length - begPos - 1);
                    }
                }
            }

            if (LstManifestDataForBackup == null)
            {
                LstManifestDataForBackup = new Dictionary<string, Dictionary<string, List<ManifestDbData>>>();
            }

            // Dictionary.Add throws ArgumentException if this backupPath was already initialized
            // and no release has happened since.
            LstManifestDataForBackup.Add(backupPath, LstManifestData);
        }

        /// <summary>
        /// Drops the indexes for all backups at once, not just one. GC.Collect then requests a
        /// collection right away, so the memory held by the large dictionaries is reclaimed now
        /// rather than later.
        /// </summary>
        public static void ReleaseDataFromManifestDics()
        {
            LstManifestDataForBackup = null;
            GC.Collect();
        }

        #endregion

        #region Static helper methods

        /// <summary>
        /// Create the "message_attachments" folder in the scan folder
        /// </summary>
        /// <param name="outputDirPath"></param>
        /// <returns></returns>
        public static bool CreateMessageAttachementsFolder(string outputDirPath,
                                                           RecoveryLibWrapper.ScanType scanType)
        {
            // Only the Messages and WhatsApp scan types create a folder; anything else returns
            // false.
            try
            {
                // Messages uses "message_attachments" and WhatsApp uses "whatsapp_attachments";
                // these are the same folders HandleFile copies into.
                if (scanType == RecoveryLibWrapper.ScanType.Messages)
                {
                    if (Directory.Exists(Path.Combine(outputDirPath, MessageAttachementsMainFolder)))
                    {
                        return true;
                    }

                    Directory.CreateDirectory(Path.Combine(outputDirPath, MessageAttachementsMainFolder));

                    return true;
                }
                else if (scanType == RecoveryLibWrapper.ScanType.WhatsApp)
                {
                    if (Directory.Exists(Path.Combine(outputDirPath, WhatsappAttachementsMainFolder)))
                    {
                        return true;
                    }

                    Directory.CreateDirectory(Path.Combine(outputDirPath, WhatsappAttachementsMainFolder));

                    return true;
                }
            }
            catch
            {

            }

            return false;
        }
        
        /// <summary>
        /// Resolve the hash of mediaPathSha1 to the real path of the attachment file from the instamsg_sha1 colum
        /// </summary>
        /// <param name="backupPath"></param>
        /// <param name="scanType"></param>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static MessageAttachementDescriptor ResolveSHA1AttachmentFile(string backupPath,
                                                                             RecoveryLibWrapper.ScanType scanType,
                                                                             string filename)
        {
            if (string.IsNullOrEmpty(backupPath))
            {
                return null;
            }

            if (string.IsNullOrEmpty(filename))
            {
                return null;
            }

            // For Messages, a leading "~" is stripped, then a leading "/". For example,
            // "~/Library/SMS/x.jpeg" becomes "Library/SMS/x.jpeg", which is hashed with the
            // "MediaDomain-" prefix.
            string fileNameWoPrefix = filename;
            string ext = null;

            if (scanType == RecoveryLibWrapper.ScanType.Messages)
            {
                if (filename.StartsWith("~"))
                {
                    fileNameWoPrefix = fileNameWoPrefix.Substring(1);
                }

                if (fileNameWoPrefix.StartsWith("/"))
                {
                    fileNameWoPrefix = fileNameWoPrefix.Substring(1);
                }

                // The extension is the text after the last dot, so "a.b.jpeg" gives "jpeg".
                // Without a dot, ext stays null.
                if (fileNameWoPrefix.Contains("."))
                {
                    string[] splitted = fileNameWoPrefix.Split(new char[] { '.' });
                    ext = splitted[splitted.Length - 1];
                }

                // Instagrma App Group files get calculated differently then the regualr files
                var hash = Sha1Utils.SHA1HashStringForUTF8String("MediaDomain-" + fileNameWoPrefix);

                // The descriptor keeps the original filename, prefix included, next to the
                // extension and the hash.
                MessageAttachementDescriptor mediaDescriptor = new MessageAttachementDescriptor(filename, ext, hash);

                return mediaDescriptor;
            }

            // This branch needs Init to have run for this backupPath, because the dictionary is
            // null before any Init. The name must equal a full path or a tail after a '/' exactly.
            // Nothing is stripped here, so fileNameWoPrefix equals filename. When several entries
            // share the suffix, the first one in manifest order supplies the hash.
            if (scanType == RecoveryLibWrapper.ScanType.WhatsApp)
            {
                if (!LstManifestDataForBackup.ContainsKey(backupPath))
                {
                    return null;
                }

                if (!LstManifestDataForBackup[backupPath].ContainsKey(filename))
                {
                    return null;
                }

                var lstManifestDataWithMatchingFilename = LstManifestDataForBackup[backupPath][filename];

                if (fileNameWoPrefix.Contains("."))
                {
                    string[] splitted = fileNameWoPrefix.Split(new char[] { '.' });
                    ext = splitted[splitted.Length - 1];
                }

                MessageAttachementDescriptor mediaDescriptor = new MessageAttachementDescriptor(filename, ext, lstManifestDataWithMatchingFilename[0].FileID);

                return mediaDescriptor;
            }

            // Any scan type other than Messages and WhatsApp resolves to null.
            return null;
        }

        /// <param name="backupPath"></param>
        /// <param name="scanPath"></param>
        /// <param name="scanType"></param>
        /// <param name="iOSversion"></param>
        /// <param name="messageAttachementDescription"></param>
        /// <param name="FinalMediaPathAfterCopy"></param>
        /// <returns></returns>
        public static bool HandleFile(string backupPath,
                                      string scanPath,
                                      RecoveryLibWrapper.ScanType scanType,
                                      Version iOSversion,
                                      MessageAttachementDescriptor messageAttachementDescription,
                                      out string FinalMediaPathAfterCopy)
        {
            FinalMediaPathAfterCopy = null;

            if (string.IsNullOrEmpty(backupPath))
            {
                return false;
            }

            if (string.IsNullOrEmpty(scanPath))
            {
                return false;
            }

            if (iOSversion == null)
            {
                return false;
            }

            if (messageAttachementDescription == null)
            {
                return false;
            }

            if (string.IsNullOrEmpty(messageAttachementDescription.SHA1FromFilename))
            {
                return false;
            }

            // Maps the hash to its file inside the backup, using the layout for the iOS major
            // version.
            var mediaFullPath = Path.Combine(backupPath, iOSversion.Major.ResolveIOSBackupFolderStructure(messageAttachementDescription.SHA1FromFilename));

            var fileExtension = messageAttachementDescription.FileExtension;

            if (!File.Exists(mediaFullPath))
            {
                return false;
            }

            // Get the message_attachments folder in the scan subfolder
            if (scanType == RecoveryLibWrapper.ScanType.Messages)
            {
                // Construct the folder path
                FinalMediaPathAfterCopy = Path.Combine(scanPath, MessageAttachementsMainFolder);

                // The target name is the hash + "." + extension, for example "<hash>.jpeg"; a null
                // extension leaves a bare trailing dot. File.Copy does not overwrite, so copying
                // the same attachment twice throws IOException, and a missing folder throws too.
                // Neither exception is caught here.
                FinalMediaPathAfterCopy = Path.Combine(FinalMediaPathAfterCopy, messageAttachementDescription.SHA1FromFilename + "." + fileExtension);

                // Save the file in the message_attachments subfolder
                File.Copy(mediaFullPath, FinalMediaPathAfterCopy);

                return true;
            }
            else if (scanType == RecoveryLibWrapper.ScanType.WhatsApp)
            {
                // Construct the folder path
                FinalMediaPathAfterCopy = Path.Combine(scanPath, WhatsappAttachementsMainFolder);

                // Same naming and copy rules as the Messages branch, but the target is the
                // WhatsApp folder.
                FinalMediaPathAfterCopy = Path.Combine(FinalMediaPathAfterCopy, messageAttachementDescription.SHA1FromFilename + "." + fileExtension);

                // Save the file in the whatsapp_attachments subfolder
                File.Copy(mediaFullPath, FinalMediaPathAfterCopy);

                return true;
            }

            // Other scan types return false after the source check, with the out value still null.
            return false;
        }

        #endregion
    }
}
