using System.Linq;
using Microsoft.Win32;

namespace ZALNETRO.Utils
{
    public static class NetVersion
    {
        /// <summary>
        /// The .NET Framework versions listed in the registry, comma separated; empty where there is none.
        /// </summary>
        public static string DotNetFrameworksInstalled
        {
            get
            {
                try
                {
                    using (var ndp = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP"))
                    {
                        return string.Join(", ", (ndp?.GetSubKeyNames() ?? new string[0]).Where(n => n.StartsWith("v")));
                    }
                }
                catch
                {
                    return string.Empty;
                }
            }
        }
    }
}
