using System.Collections.Specialized;
using System.Configuration;
using Microsoft.Win32;
using ZALNETRO.ER01Installer.Utils.Interfaces;

namespace ZALNETRO.ER01Installer.Utils
{
	/// <summary>
	/// Reads the product's names from the installer's appSettings.
	/// </summary>
	public class InstallationUtils : IInstallationUtils
	{
		private readonly NameValueCollection _settings;

		/// <summary>
		/// Without arguments, the installer's own config file supplies the settings.
		/// </summary>
		public InstallationUtils() : this(ConfigurationManager.AppSettings)
		{
		}

		public InstallationUtils(NameValueCollection settings)
		{
			_settings = settings;
		}

		/// <summary>
		/// A key missing from appSettings reads as null, here and in the other settings.
		/// </summary>
		public string SoftwareDefaultName => _settings["SoftwareDefaultName"];

		public string UninstallDefaultRootKey => @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";

		public string AppId => _settings["AppId"];

		public string UninstallWebLink => _settings["UninstallWebLink"];

		public string AppDataScansFolderName => _settings["AppDataScansFolderName"];

		public string SoftwareExecutable => _settings["SoftwareExecutable"];

		public bool IsFirstRun()
		{
			// Only the key's existence counts; none of its values is read.
			using (var key = Registry.LocalMachine.OpenSubKey($@"{UninstallDefaultRootKey}\{AppId}"))
				return key == null;
		}
	}
}
