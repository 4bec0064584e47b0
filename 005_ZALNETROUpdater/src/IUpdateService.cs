/*
 * Contract for checking a normal and an emergency address for a newer app version and announcing
 * it through AppUpdateAvailable.
 */
using System;
using System.Threading.Tasks;
using ZALNETRO.Updater.Models;

namespace ZALNETRO.Updater
{
	public interface IUpdateService
	{
		event EventHandler<AppUpdateAvailableEventArgs> AppUpdateAvailable;

		/// <summary>
		/// Must run before any check; a null or empty URL makes that check return null.
		/// </summary>
		void Init(string updateUrl, string emergencyUpdateUrl);
		Task<JsonVersionInfo> CheckForUpdatedVersionAsync();
		Task<JsonVersionInfo> CheckForEmergencyVersionAsync();
		Task CheckForUpdates();

		bool IsAboutToUpdate { get; set; }
	}
}
