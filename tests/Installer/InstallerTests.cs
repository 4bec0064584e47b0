using System;
using System.Collections.Specialized;
using System.IO;
using Microsoft.Win32;
using Xunit;
using ZALNETRO.ER01Installer.Utils;

namespace Tests.Installer
{
    /// <summary>The install step's work and the uninstall journey's deletions, on folders and an uninstall entry (Mono's HKLM) the tests make.</summary>
    public class InstallerTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "InstallerTests-" + Guid.NewGuid().ToString("N"));
        private readonly InstallationUtils _utils = new InstallationUtils(new NameValueCollection
        {
            { "AppId", "ZALNETRO.Tests." + Guid.NewGuid().ToString("N") }, { "SoftwareDefaultName", "Test Product" }
        });

        public void Dispose()
        {
            new UninstallSoftware(_utils).UnregisterUninstaller();
            if (Directory.Exists(_root)) Directory.Delete(_root, true);
        }

        private string Write(string relative, string text)
        {
            var path = Path.Combine(_root, relative);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void InstallThenUninstallLeavesNothingBehind()
        {
            Write("setup/QuateZo.exe", "exe");
            Write("setup/RecoveryTool/tool.dll", "new");
            Write("Program Files/Test Product/RecoveryTool/tool.dll", "old");
            var target = Path.Combine(_root, "Program Files", "Test Product");
            var shortcut = Write("Desktop/Test Product.lnk", "lnk");
            var install = new InstallSoftware(_utils);
            Assert.True(_utils.IsFirstRun());

            install.CopyFiles(Path.Combine(_root, "setup") + "/", target);
            install.RegisterUninstaller(target, shortcut, Path.Combine(target, "QuateZo.exe"));

            Assert.Equal("new", File.ReadAllText(Path.Combine(target, "RecoveryTool", "tool.dll")));
            Assert.True(File.Exists(Path.Combine(target, "QuateZo.exe")));
            Assert.False(_utils.IsFirstRun());
            Assert.Equal(target, install.GetInstallLocation());

            // What the uninstall journey (009 Step1) reads back, then deletes.
            string location, shortcutLocation;
            using (var key = Registry.LocalMachine.OpenSubKey($@"{_utils.UninstallDefaultRootKey}\{_utils.AppId}"))
            {
                location = (string)key.GetValue("InstallLocation");
                shortcutLocation = (string)key.GetValue("ShortcutLocation");
                Assert.Equal($"\"{Path.Combine(target, "QuateZo.exe")}\" /uninstall", key.GetValue("UninstallString"));
            }
            var scans = Path.GetDirectoryName(Path.GetDirectoryName(Write("AppData/Scans/1234/scan.db", "db")));
            var uninstall = new UninstallSoftware(_utils);
            uninstall.DeleteMainInstallationLocation(location);
            uninstall.DeleteUserScans(scans);
            uninstall.DeleteShortcut(shortcutLocation);
            uninstall.UnregisterUninstaller();

            Assert.False(Directory.Exists(target));
            Assert.False(Directory.Exists(scans));
            Assert.False(File.Exists(shortcut));
            Assert.True(_utils.IsFirstRun());
            Assert.Null(install.GetInstallLocation());
        }

        [Fact]
        public void UninstallSkipsLocationsTheEntryLacks()
        {
            var uninstall = new UninstallSoftware(_utils);
            uninstall.DeleteMainInstallationLocation(null);
            uninstall.DeleteShortcut(null);
            uninstall.DeleteUserScans(Path.Combine(_root, "no scans"));
            uninstall.UnregisterUninstaller();
            Assert.True(_utils.IsFirstRun());
        }
    }
}
