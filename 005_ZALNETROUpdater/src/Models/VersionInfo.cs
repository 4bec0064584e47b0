/*
 * Turns raw strings into Version and Uri; a null or unparsable version leaves Version null, and a
 * null link leaves DownloadLink null.
 */
using System;

namespace ZALNETRO.Updater.Models
{
	public class VersionInfo
	{
		public VersionInfo(string version, string link)
		{
			if (version != null && Version.TryParse(version, out var ver))
			{
				Version = ver;
			}
			if (link != null)
			{
				DownloadLink = new Uri(link);
			}
		}
		public Version Version { get; private set; }
		public Uri DownloadLink { get; private set; }
	}
}
