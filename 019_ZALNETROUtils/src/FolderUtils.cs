using System;
using System.Collections.Generic;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using Ninject.Extensions.Logging;

namespace ZALNETRO.Utils
{
    /// <summary>
    /// Where the product keeps its scans, backups and shared files.
    /// </summary>
    public static class FolderUtils
    {
        private const string ProductFolder = "Enigma Recovery";

        private static DirectoryInfo Ensure(string path)
        {
            var dir = new DirectoryInfo(path);
            if (!dir.Exists) dir.Create();
            return dir;
        }

        private static string UserFolder => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), ProductFolder, "ER01");

        public static DirectoryInfo GetCommonFilesFolder() => Ensure(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ProductFolder));

        public static DirectoryInfo GetCommonFilesFolderForEnigmaRecovery() => Ensure(Path.Combine(GetCommonFilesFolder().FullName, "ER01"));

        public static DirectoryInfo GetScansFolderForEnigmaRecovery() => Ensure(Path.Combine(UserFolder, "Scans"));

        /// <summary>The folder is named by the scan id, so callers can read the id back from its name.</summary>
        public static DirectoryInfo GetScanFolderForEnigmaRecovery(Guid scanId) => Ensure(Path.Combine(GetScansFolderForEnigmaRecovery().FullName, scanId.ToString()));

        public static DirectoryInfo GetScanFolderForEnigmaRecovery(DirectoryInfo userFolder, Guid scanId) => Ensure(Path.Combine(userFolder.FullName, "Scans", scanId.ToString()));

        public static DirectoryInfo GetEnigmaiTunesBackupsFolder() => Ensure(Path.Combine(UserFolder, "Backups"));

        public static DirectoryInfo GetEnigmaiTunesBackupsFolder(string partition) => Ensure(Path.Combine(partition, ProductFolder, "Backups"));

        /// <summary>
        /// The desktop iTunes folder first, then the Microsoft Store one; either may not exist.
        /// </summary>
        public static List<DirectoryInfo> GetItunesBackupsFolder() => new List<DirectoryInfo>
        {
            new DirectoryInfo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Apple Computer", "MobileSync", "Backup")),
            new DirectoryInfo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Apple", "MobileSync", "Backup"))
        };

        /// <summary>
        /// Grants the current user full control of the existing iTunes backup folders; failures are ignored.
        /// </summary>
        public static void EnsureItunesBackupsFolderAccessControl()
        {
            foreach (var dir in GetItunesBackupsFolder())
            {
                try
                {
                    if (!dir.Exists) continue;
                    var security = dir.GetAccessControl();
                    security.AddAccessRule(new FileSystemAccessRule(WindowsIdentity.GetCurrent().User, FileSystemRights.FullControl,
                        InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.None, AccessControlType.Allow));
                    dir.SetAccessControl(security);
                }
                catch { }
            }
        }

        /// <summary>
        /// True when the folder can be created and written to.
        /// </summary>
        public static bool TryEnsureExportAccessControl(DirectoryInfo dir, ILogger logger)
        {
            try
            {
                dir.Create();
                var probe = Path.Combine(dir.FullName, Path.GetRandomFileName());
                File.WriteAllText(probe, string.Empty);
                File.Delete(probe);
                return true;
            }
            catch (Exception e)
            {
                logger.ErrorException($"No write access to {dir.FullName}", e);
                return false;
            }
        }

        public static bool IsiTunesBackupFolderValid(string path) =>
            File.Exists(Path.Combine(path, "Info.plist")) && File.Exists(Path.Combine(path, "Manifest.plist")) &&
            (File.Exists(Path.Combine(path, "Manifest.db")) || File.Exists(Path.Combine(path, "Manifest.mbdb")));

        /// <summary>
        /// Deletes the folder and everything in it, read-only files included.
        /// </summary>
        public static void RecursiveDelete(DirectoryInfo dir)
        {
            if (!dir.Exists) return;
            foreach (var sub in dir.GetDirectories()) RecursiveDelete(sub);
            foreach (var file in dir.GetFiles())
            {
                file.Attributes = FileAttributes.Normal;
                file.Delete();
            }
            dir.Attributes = FileAttributes.Normal;
            dir.Delete();
        }

        public static DirectoryInfo GetRandomTempFolder() => Ensure(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));

        public static FileInfo GetRecoveredDBPath(DirectoryInfo outputDir) => new FileInfo(Path.Combine(outputDir.FullName, "recovered.db"));

        /// <summary>
        /// PhotoRec ships beside the program on Windows; elsewhere the system's testdisk package provides it.
        /// </summary>
        public static FileInfo GetPhotorecExecutable() => new FileInfo(Environment.OSVersion.Platform == PlatformID.Win32NT
            ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "photorec_win.exe") : "/usr/bin/photorec");
    }
}
