/*
 * Event data holding one VersionInfo, fixed at construction.
 */
using System;

namespace ZALNETRO.Updater.Models
{
	public class AppUpdatedEventArgs : EventArgs
	{
		public AppUpdatedEventArgs(VersionInfo versionInfo)
		{
			VersionInfo = versionInfo;
		}
		public VersionInfo VersionInfo { get; private set; }
	}
}
