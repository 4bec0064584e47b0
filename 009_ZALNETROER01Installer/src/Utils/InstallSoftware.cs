using System;
using System.IO;
using Microsoft.Win32;
using ZALNETRO.ER01Installer.Utils.Interfaces;

namespace ZALNETRO.ER01Installer.Utils
{
	/// <summary>
	/// Puts the product on the machine: its files, a desktop shortcut and the uninstall entry the uninstall journey reads.
	/// </summary>
	public class InstallSoftware
	{
		private readonly IInstallationUtils _installationUtils;

		public InstallSoftware(IInstallationUtils installationUtils)
		{
			_installationUtils = installationUtils;
		}

		private string UninstallKey => $@"{_installationUtils.UninstallDefaultRootKey}\{_installationUtils.AppId}";

		/// <summary>The folder of an earlier installation; null when there is none.</summary>
		public string GetInstallLocation()
		{
			using (var key = Registry.LocalMachine.OpenSubKey(UninstallKey))
				return key?.GetValue("InstallLocation") as string;
		}

		/// <summary>Copies every file under sourceFolder into installationPath, keeping sub folders and replacing existing files.</summary>
		public void CopyFiles(string sourceFolder, string installationPath)
		{
			var root = sourceFolder.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
			foreach (var file in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
			{
				var target = Path.Combine(installationPath, file.Substring(root.Length + 1));
				Directory.CreateDirectory(Path.GetDirectoryName(target));
				File.Copy(file, target, true);
			}
		}

		/// <summary>Creates the desktop shortcut to the product (through Windows Script Host) and returns its path.</summary>
		public string CreateShortcut(string installationPath)
		{
			var shortcutLocation = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonDesktopDirectory), _installationUtils.SoftwareDefaultName + ".lnk");
			dynamic shell = Activator.CreateInstance(Type.GetTypeFromProgID("WScript.Shell"));
			var shortcut = shell.CreateShortcut(shortcutLocation);
			shortcut.TargetPath = Path.Combine(installationPath, _installationUtils.SoftwareExecutable);
			shortcut.WorkingDirectory = installationPath;
			shortcut.Save();
			return shortcutLocation;
		}

		/// <summary>Writes the uninstall entry: what Windows lists, and the locations the uninstall journey deletes.</summary>
		public void RegisterUninstaller(string installationPath, string shortcutLocation, string uninstallerPath)
		{
			using (var key = Registry.LocalMachine.CreateSubKey(UninstallKey))
			{
				key.SetValue("DisplayName", _installationUtils.SoftwareDefaultName);
				key.SetValue("InstallLocation", installationPath);
				key.SetValue("ShortcutLocation", shortcutLocation);
				key.SetValue("UninstallString", $"\"{uninstallerPath}\" /uninstall");
			}
		}
	}
}
