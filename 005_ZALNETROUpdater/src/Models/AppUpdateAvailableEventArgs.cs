/*
 * Event data pairing the offered version with a completion source that the update check awaits, so
 * a subscriber must complete TCS or the check never finishes.
 */
using System.Threading.Tasks;
using System;

namespace ZALNETRO.Updater.Models
{
	public class AppUpdateAvailableEventArgs : EventArgs
	{
		public AppUpdateAvailableEventArgs(VersionInfo versionInfo, TaskCompletionSource<bool> tcs)
		{
			VersionInfo = versionInfo;
			TCS = tcs;
		}
		public VersionInfo VersionInfo { get; private set; }
		public TaskCompletionSource<bool> TCS { get; private set; }
	}
}
