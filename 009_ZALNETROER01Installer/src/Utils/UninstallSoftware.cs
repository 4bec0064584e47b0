using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using ZALNETRO.ER01Installer.Utils.Interfaces;

namespace ZALNETRO.ER01Installer.Utils
{
	/// <summary>
	/// Removes what InstallSoftware put on the machine; a null or missing path is skipped.
	/// </summary>
	public class UninstallSoftware : IUninstallSoftware
	{
		private readonly IInstallationUtils _installationUtils;

		public UninstallSoftware(IInstallationUtils installationUtils)
		{
			_installationUtils = installationUtils;
		}

		public void UnregisterUninstaller()
		{
			using (var key = Registry.LocalMachine.OpenSubKey(_installationUtils.UninstallDefaultRootKey, true))
				key?.DeleteSubKeyTree(_installationUtils.AppId, false);
		}

		public void DeleteUserScans(string path)
		{
			if (Directory.Exists(path))
				Directory.Delete(path, true);
		}

		public void DeleteMainInstallationLocation(string path)
		{
			if (!Directory.Exists(path))
				return;
			try
			{
				Directory.Delete(path, true);
			}
			catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
			{
				// The running uninstaller's own files are locked: the rest goes once this process has ended.
				Process.Start(new ProcessStartInfo("cmd.exe", $"/c ping 127.0.0.1 -n 4 > nul & rd /s /q \"{path}\"") { CreateNoWindow = true, UseShellExecute = false });
			}
		}

		public void DeleteShortcut(string filepath)
		{
			if (File.Exists(filepath))
				File.Delete(filepath);
		}
	}
}
