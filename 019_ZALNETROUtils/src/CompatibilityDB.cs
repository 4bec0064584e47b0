using System.IO;

namespace ZALNETRO.Utils
{
    public static class CompatibilityDB
    {
        /// <summary>The device compatibility database in the common files folder.</summary>
        public static string CompatibilityDatabasePath => Path.Combine(FolderUtils.GetCommonFilesFolder().FullName, "DevicesCompatibility.db");
    }
}
