/*
 * Contract for removing an installation: uninstaller registration, user scans, installed files and
 * shortcut.
 */
namespace ZALNETRO.ER01Installer.Utils.Interfaces {
    public interface IUninstallSoftware {
        void UnregisterUninstaller();
        void DeleteUserScans(string path);
        void DeleteMainInstallationLocation(string path);
        void DeleteShortcut(string filepath);
    }
}
