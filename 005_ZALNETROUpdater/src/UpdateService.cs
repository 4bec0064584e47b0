using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Ninject.Extensions.Logging;
using Newtonsoft.Json;
using ZALNETRO.Updater.Models;
using ZALNETRO.Utils;

namespace ZALNETRO.Updater
{
	public class UpdateService : IUpdateService
	{
		#region Constructors and singleton

		public UpdateService(ILogger logger)
		{
			_logger = logger;
			IsAboutToUpdate = false;
		}
		#endregion

		#region Public
		#region Event
		public event EventHandler<AppUpdateAvailableEventArgs> AppUpdateAvailable;
		#endregion

		#region IUpdateService
		public bool IsAboutToUpdate { get; set; }

		public void Init(string updateUrl, string emergencyUpdateUrl)
		{
			_updateUrl = updateUrl;
			_emergencyUpdateUrl = emergencyUpdateUrl;
		}

		/// <summary>
		/// Only the normal address is checked here. A missing, unreadable or malformed version file,
		/// or an unparsable version string, ends the check quietly.
		/// </summary>
		public async Task CheckForUpdates()
		{
			var version = await CheckForUpdatedVersion(_updateUrl);

			if (version != null && Version.TryParse(version.Version, out var v))
			{
				bool isOld = AssemblyInfo.IsCurrentAssemblyOlderThan(v);
				if (isOld)
				{
					await SendAppUpdateEventAsync(version);
				}
			}
		}

		private async Task<bool> SendAppUpdateEventAsync(JsonVersionInfo ver)
		{
			// The returned task stays pending until a handler completes TCS; with no subscriber
			// nobody answers, so the result is false.
			var TCS = new TaskCompletionSource<bool>();
			var handler = AppUpdateAvailable;
			if (handler == null)
				return false;
			handler(this, new AppUpdateAvailableEventArgs(new
				VersionInfo(ver.Version, ver.DownloadLink), TCS));
			bool result = await TCS.Task;
			return result;
		}

		public async Task<JsonVersionInfo> CheckForUpdatedVersionAsync()
		{
			var ver = await CheckForUpdatedVersion(_updateUrl);
			return ver;
		}

		public async Task<JsonVersionInfo> CheckForEmergencyVersionAsync()
		{
			var ver = await CheckForUpdatedVersion(_emergencyUpdateUrl);
			return ver;
		}
		#endregion
		#endregion

		#region Private
		private async Task<JsonVersionInfo> CheckForUpdatedVersion(string versionUrl)
		{
			// Null or empty address means that channel is not configured; callers get null instead
			// of an exception.
			if (string.IsNullOrEmpty(versionUrl))
			{
				return null;
			}
			var req = (HttpWebRequest)WebRequest.Create(versionUrl);
			// Two-second limit, in milliseconds, so an unreachable server does not stall startup.
			req.Timeout = 2000;
			// Sets TLS 1.2 process-wide, affecting every later request in the application, not
			// just this one.
			ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
			try
			{
				string result;
				// Disposed, so the connection goes back to the host's two-connection pool for the next check.
				using (WebResponse resp = await req.GetResponseAsync())
				using (var reader = new StreamReader(resp.GetResponseStream()))
					result = reader.ReadToEnd()?.Trim();
				// Empty or whitespace-only content deserializes to null, which callers treat like
				// no update.
				return JsonConvert.DeserializeObject<JsonVersionInfo>(result);
			}
			catch (WebException e)
			{
				_logger.ErrorException("CheckForUpdatedVersion failed to load version file.", e);
			}
			catch (JsonException e)
			{
				_logger.ErrorException("CheckForUpdatedVersion failed to deserialize version file.", e);
			}
			return null;
		}
		#endregion

		#region Privates
		private readonly ILogger _logger;
		private string _emergencyUpdateUrl;
		private string _updateUrl;
		#endregion
	}
}
