/*
 * Shape of the version file read by Newtonsoft.Json; both fields remain raw strings.
 */
namespace ZALNETRO.Updater.Models
{
	public class JsonVersionInfo
	{
		public string Version { get; set; }
		public string DownloadLink { get; set; }
	}
}
