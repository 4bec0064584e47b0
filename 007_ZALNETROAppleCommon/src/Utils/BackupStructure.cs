/*
 * Gives a backup file's relative path: flat below version 10, else under a folder named by its
 * first two characters.
 */
using System.IO;

namespace ZALNETRO.Apple.Common.Utils
{
    public static class BackupStructure
    {
        public static string ResolveIOSBackupFolderStructure(this int iOSversion, string sha1File)
        {
            if (iOSversion < 10) return sha1File;
            return Path.Combine(sha1File.Substring(0, 2), sha1File);
        }
    }
}
