using System;
using System.IO;
using System.Reflection;

namespace ZALNETRO.Utils
{
    /// <summary>
    /// Facts about the running program (the entry assembly).
    /// </summary>
    public static class AssemblyInfo
    {
        private static Assembly Current => Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();

        public static Version Version => Current.GetName().Version;

        public static DateTime BuildDate => File.GetLastWriteTime(Current.Location);

        public static DateTime InstallDate => File.GetCreationTime(Current.Location);

        // Missing parts count as 0, so 1.2.3 equals 1.2.3.0.
        private static int Compare(Version version)
        {
            Version Full(Version v) => new Version(v.Major, v.Minor, Math.Max(v.Build, 0), Math.Max(v.Revision, 0));
            return Full(Version).CompareTo(Full(version));
        }

        public static bool IsCurrentAssemblyOlderThan(Version version) => Compare(version) < 0;

        public static bool IsCurrentAssemblyNewerThan(Version version) => Compare(version) > 0;

        public static bool IsCurrentAssemblySameThan(Version version) => Compare(version) == 0;
    }
}
