/*
 * Exception carrying an InstallationProxyError code, thrown when installation proxy client calls
 * fail or are given null options.
 */
using ZALNETRO.LibImobileDevice.Common;

namespace ZALNETRO.LibImobileDevice.InstallationProxy
{
    public class InstallationProxyErrorException : ExceptionBase<InstallationProxyError>
    {
        public InstallationProxyErrorException(InstallationProxyError error) : base(error)
        {
        }

        public InstallationProxyErrorException(string message, InstallationProxyError error) : base(message, error)
        {
        }
    }
}
