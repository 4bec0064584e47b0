/*
 * Copies camera roll photos and videos out of an iOS backup into a scan folder.
 * ResolveSHA1AttachmentFile searches the manifest entries for the media file whose relative path
 * ends in a given name and whose backup file exists, looks for a matching thumbnail entry, and
 * packs both hashes into a MediaDescriptor. HandleFile takes that descriptor, copies the media
 * into the "photos" or "videos" subfolder, and either copies the backup thumbnail or builds one by
 * resizing the copied file. CreatePhotoVideoFolder has to run before HandleFile, because
 * HandleFile copies into the subfolder without creating it.
 */
using ED.Shared.Data;
using ZALNETRO.Apple.Common.Data;
using ZALNETRO.Apple.Common.Utils;
using RecoveryLibWrapper = ZALNETRO.Enums.RecoveryLibWrapper;
using ZALNETRO.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ZALNETRO.RecoveryLib.Data.Helpers
{
    /// <summary>
    /// Holds no state beyond the two folder names, so calls for different scans do not affect each
    /// other.
    /// </summary>
    public class DCIMHelper
    {
        /// <summary>
        /// Subfolder names under the scan path; CreatePhotoVideoFolder,
        /// GetScanDirectoryMediaMainFolder and HandleFile all read these fields, so the folder that
        /// gets created is the one that gets written to.
        /// </summary>
        private static readonly string VideoMainFolder = "videos";
        private static readonly string PhotoMainFolder = "photos";

        #region Public static helper methods

        /// <summary>
        /// Returns true when the folder for the scan type already exists or has just been created.
        /// Video maps to "videos" and Photo to "photos"; any other scan type, and any IO exception,
        /// returns false.
        /// </summary>
        public static bool CreatePhotoVideoFolder(string outputDirPath,
                                                  RecoveryLibWrapper.ScanType scanType)
        {
            try
            {
                if (scanType == RecoveryLibWrapper.ScanType.Video)
                {
                    if (Directory.Exists(Path.Combine(outputDirPath, VideoMainFolder)))
                    {
                        // Folder exists already, so nothind to do here
                        return true;
                    }

                    // Create the required folder structure
                    Directory.CreateDirectory(Path.Combine(outputDirPath, VideoMainFolder));

                    return true;
                }

                if (scanType == RecoveryLibWrapper.ScanType.Photo)
                {
                    if (Directory.Exists(Path.Combine(outputDirPath, PhotoMainFolder)))
                    {
                        // Folder exists already, so nothind to do here
                        return true;
                    }

                    // Create the required folder structure
                    Directory.CreateDirectory(Path.Combine(outputDirPath, PhotoMainFolder));

                    return true;
                }
            }
            catch
            {

            }

            return false;
        }

        /// <summary>
        /// Maps the flag to a subfolder path: true gives scanPath/videos and false gives
        /// scanPath/photos, the same choice HandleFile makes inline.
        /// </summary>
        private static string GetScanDirectoryMediaMainFolder(string scanPath,
                                                              bool isVideo)
        {
            if (isVideo)
            {
                return Path.Combine(scanPath, VideoMainFolder);
            }

            return Path.Combine(scanPath, PhotoMainFolder);
        }

        /// <summary>
        /// Resolve the real path of the attachment file from the instamsg_sha1 colum
        /// </summary>
        /// <param name="backupPath"></param>
        /// <param name="scanType"></param>
        /// <param name="dataManifest"></param>
        /// <param name="iOSversion"></param>
        /// <param name="filename"></param>
        /// <param name="folderPath"></param>
        /// <returns></returns>
        public static MediaDescriptor ResolveSHA1AttachmentFile(string backupPath,
                                                                RecoveryLibWrapper.ScanType scanType,
                                                                List<ManifestDbData> dataManifest,
                                                                string iOSversion,
                                                                string filename,
                                                                string folderPath)
        {
            // Version.TryParse needs at least a major and a minor part, so "12.4" parses but "12"
            // fails and the method returns null. Only the major number is used later, to pick the
            // backup folder layout.
            Version parsedIosVersion;

            if (!Version.TryParse(iOSversion, out parsedIosVersion))
            {
                return null;
            }

            if (string.IsNullOrEmpty(backupPath))
            {
                return null;
            }

            if (string.IsNullOrEmpty(iOSversion))
            {
                return null;
            }

            if (string.IsNullOrEmpty(filename))
            {
                return null;
            }

            if (string.IsNullOrEmpty(folderPath))
            {
                return null;
            }

            if (dataManifest == null)
            {
                return null;
            }

            if (dataManifest.Count == 0)
            {
                return null;
            }

            string mediaHash = null;

            // This is a lazy query, evaluated again each time it is enumerated. Any path whose
            // tail equals the name matches, for example "IMG_0001.JPG" matches
            // "Media/DCIM/100APPLE/IMG_0001.JPG", so several entries can match.
            var arrManifestDataMatchingFileName = dataManifest.Where(x => !string.IsNullOrEmpty(x.RelativePath) && x.RelativePath.EndsWith(filename));

            if (arrManifestDataMatchingFileName == null)
            {
                return null;
            }

            // Takes the first matching entry whose file exists under the backup folder layout for
            // the iOS major version. Entries listed in the manifest but absent from the backup
            // folder are skipped.
            foreach (var val in arrManifestDataMatchingFileName)
            {
                var fullPathToFile = Path.Combine(backupPath, parsedIosVersion.Major.ResolveIOSBackupFolderStructure(val.FileID));

                if (!File.Exists(fullPathToFile))
                {
                    continue;
                }

                mediaHash = val.FileID;
                break;
            }

            if (string.IsNullOrEmpty(mediaHash))
            {
                // Could not find the file in the manifest database
                return null;
            }

            // The thumbnail search makes two passes over the file numbers 5001 to 5005: first an
            // exact path under the thumbnail folder, then a looser suffix match.
            var thumbnailFound = false;

            int counter = 5001;
            string thumbnailIOS12Hash = null;

            // Enumerates the query again; First cannot throw here because mediaHash was taken from
            // the same sequence.
            var imageMediaRelativePath = arrManifestDataMatchingFileName.First(x => x.FileID == mediaHash).RelativePath;

            const string iOSMediaThumbRelativePath = "Media/PhotoData/Thumbnails/V2/";
            string imagePathWithoutMedia = null;

            // If the path does not start with "Media/", imagePathWithoutMedia stays null and
            // concatenates as an empty string in the first pass.
            if (imageMediaRelativePath.StartsWith("Media/"))
            {
                // Remove the "Media/" from the beginning
                imagePathWithoutMedia = imageMediaRelativePath.Remove(0, "Media/".Length);
            }

            // First pass, exact match. For "Media/DCIM/100APPLE/IMG_0001.JPG" the candidates run
            // from "Media/PhotoData/Thumbnails/V2/DCIM/100APPLE/IMG_0001.JPG/5001.JPG" to
            // ".../5005.JPG". If the prefix was null, the candidate becomes ".../V2//5001.JPG".
            do
            {
                // Break out of the loop if we found the thumbnail already
                string filenameSuffix = imagePathWithoutMedia + string.Format("/{0}.JPG", counter);

                string possibleThumbnailRelativePath = iOSMediaThumbRelativePath + filenameSuffix;

                var thumbnailFileInManifestData = dataManifest.FirstOrDefault(x => !string.IsNullOrEmpty(x.RelativePath) && x.RelativePath == possibleThumbnailRelativePath);

                if (thumbnailFileInManifestData != null)
                {
                    thumbnailIOS12Hash = thumbnailFileInManifestData.FileID;
                    thumbnailFound = true;
                    break;
                }

                counter++;
            } while (!thumbnailFound && counter < 5006);

            // Resets the counter so the second pass starts again at 5001. The loop condition
            // checks thumbnailFound, so the second pass is skipped entirely when the first pass
            // succeeded.
            counter = 5001;

            // Find the media and if possible a thumbnail for it
            for (; !thumbnailFound && counter < 5006; counter++)
            {
                // Second pass: any entry whose path ends with filename + "/500N.JPG". A hit sets
                // the flag, and the flag ends the loop at the next condition check.
                var thumbnailNameInManifestDb = filename + string.Format("/{0}.JPG", counter);

                var thumbnailFileInManifestData = dataManifest.FirstOrDefault(x => !string.IsNullOrEmpty(x.RelativePath) && x.RelativePath.EndsWith(thumbnailNameInManifestDb));

                if (thumbnailFileInManifestData != null)
                {
                    thumbnailIOS12Hash = thumbnailFileInManifestData.FileID;
                    thumbnailFound = true;
                }
            }

            // The thumbnail hash stays null when neither pass found an entry, and that null makes
            // HandleFile generate a thumbnail instead of copying one.
            var mediaDescriptor = new MediaDescriptor(filename, mediaHash, thumbnailIOS12Hash, folderPath);

            return mediaDescriptor;
        }

        /// <summary>
        /// Handle the meida data of the current blob and decide where to save the media and copy the media to the fitting folder it needs to be
        /// </summary>
        /// <param name="backupPath"></param>
        /// <param name="scanPath"></param>
        /// <param name="iOSversion"></param>
        /// <param name="scanType"></param>
        /// <param name="mediaDescriptor"></param>
        /// <param name="FinalMediaPathAfterCopy"></param>
        /// <param name="FinalMediaFolderName"></param>
        /// <returns></returns>
        public static bool HandleFile(string backupPath,
                                      string scanPath,
                                      string iOSversion,
                                      RecoveryLibWrapper.ScanType scanType,
                                      MediaDescriptor mediaDescriptor,
                                      out string FinalMediaPathAfterCopy,
                                      out string FinalMediaFolderName)
        {
            // Both out values stay null on every false return.
            FinalMediaPathAfterCopy = null;
            FinalMediaFolderName = null;

            if (string.IsNullOrEmpty(backupPath))
            {
                return false;
            }

            if (string.IsNullOrEmpty(scanPath))
            {
                return false;
            }

            if (string.IsNullOrEmpty(iOSversion))
            {
                return false;
            }

            if (mediaDescriptor == null)
            {
                return false;
            }

            if (string.IsNullOrEmpty(mediaDescriptor.FolderPathName))
            {
                return false;
            }

            if (string.IsNullOrEmpty(mediaDescriptor.Filename))
            {
                return false;
            }

            if (string.IsNullOrEmpty(mediaDescriptor.SHA1FromFilename))
            {
                return false;
            }

            Version parsedIosVersion;

            // Parsing follows the same rule as in ResolveSHA1AttachmentFile: "12.4" passes and
            // "12" returns false.
            if (!Version.TryParse(iOSversion, out parsedIosVersion))
            {
                return false;
            }

            // Only Video goes to "videos"; every other scan type, including ones that are neither
            // Photo nor Video, goes to "photos".
            bool isVideo = scanType == RecoveryLibWrapper.ScanType.Video;

            // Maps the media hash to its file inside the backup, using the layout for the iOS
            // major version.
            var mediaFullPath = Path.Combine(backupPath, parsedIosVersion.Major.ResolveIOSBackupFolderStructure(mediaDescriptor.SHA1FromFilename));

            string dcimMediaFolderPath = null;

            // When the backup file is missing, the method returns false without touching the scan
            // folder. Exceptions from the copy or the resize are not caught here and reach the
            // caller.
            if (File.Exists(mediaFullPath))
            {
                // Get the MEDIA folder in the scan subfolder
                if (!isVideo)
                {
                    dcimMediaFolderPath = Path.Combine(scanPath, PhotoMainFolder);
                }
                else
                {
                    dcimMediaFolderPath = Path.Combine(scanPath, VideoMainFolder);
                }

                // The target folder is not created here; CreatePhotoVideoFolder has to run first
                // or File.Copy throws. A file with the same name (the same file name in another
                // camera folder) is overwritten.
                var sha1HashFileExtract = Path.Combine(dcimMediaFolderPath, mediaDescriptor.Filename);

                // Copyt he file besides the previously created folder three
                File.Copy(mediaFullPath, sha1HashFileExtract, true);

                // The thumbnail name is the media name plus "_thumbnail.jpg", for example
                // "IMG_0001.JPG_thumbnail.jpg". Without a thumbnail hash, the copied media file is
                // resized to produce it; otherwise the backup thumbnail is copied over any
                // existing file.
                if (string.IsNullOrEmpty(mediaDescriptor.ThumbnailSHA1FromFilename))
                {
                    ImageUtils.ResizeImageFromFilePath(sha1HashFileExtract, Path.Combine(dcimMediaFolderPath, mediaDescriptor.Filename + "_thumbnail.jpg"));
                }
                else
                {
                    File.Copy(Path.Combine(backupPath, parsedIosVersion.Major.ResolveIOSBackupFolderStructure(mediaDescriptor.ThumbnailSHA1FromFilename)), Path.Combine(dcimMediaFolderPath, mediaDescriptor.Filename + "_thumbnail.jpg"), true);
                }

                // The out values are the full path of the copied media and the folder that holds
                // it and its thumbnail.
                FinalMediaPathAfterCopy = sha1HashFileExtract;
                FinalMediaFolderName = dcimMediaFolderPath;

                return true;
            }

            return false;
        }
        #endregion
    }
}
