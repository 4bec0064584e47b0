using System.Net.NetworkInformation;

namespace ZALNETRO.Utils
{
    public static class InternetHelper
    {
        /// <summary>True when a network connection is up.</summary>
        public static bool IsInternetAvailable() => NetworkInterface.GetIsNetworkAvailable();
    }
}
