namespace ZALNETRO.ER01Installer.Utils.Interfaces
{
	/// <summary>
	/// The product's names and where its uninstall entry lives; shared by the install (001) and uninstall journeys.
	/// </summary>
	public interface IInstallationUtils
	{
		/// <summary>True while the product has no uninstall entry on this machine.</summary>
		bool IsFirstRun();
		string SoftwareDefaultName { get; }
		/// <summary>HKLM key holding the uninstall entries; the product's entry is its AppId subkey.</summary>
		string UninstallDefaultRootKey { get; }
		string AppId { get; }
		string UninstallWebLink { get; }
		/// <summary>The scans folder, relative to the user's local application data.</summary>
		string AppDataScansFolderName { get; }
		/// <summary>The executable the shortcut starts, relative to the installation folder.</summary>
		string SoftwareExecutable { get; }
	}
}
