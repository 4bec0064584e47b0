using System.IO;
using System.Threading.Tasks;

namespace ZALNETRO.AppleDevice.Applications
{
    public interface IAppleApplicationUtils
    {
        /// <summary>The Viber version recorded in the backup, or null.</summary>
        Task<string> GetViberApplicationVersion(DirectoryInfo backup);
    }
}
