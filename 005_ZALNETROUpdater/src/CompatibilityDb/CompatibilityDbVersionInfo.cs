/*
 * Version description read from the remote JSON, plus the raw JSON text it came from.
 */
namespace ZALNETRO.Updater.CompatibilityDb
{
    public class CompatibilityDbVersionInfo
    {
        public string Version { get; set; }
        public string DownloadLink { get; set; }
        public long FileSize { get; set; }
        public string JsonStream { get; set; }
    }
}
