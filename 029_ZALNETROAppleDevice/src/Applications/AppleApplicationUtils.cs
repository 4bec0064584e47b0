using System.IO;
using System.Threading.Tasks;
using ZALNETRO.AppleDevice.Device;
using ZALNETRO.LibImobileDevice.Plist;

namespace ZALNETRO.AppleDevice.Applications
{
    /// <summary>Reads the apps list of the backup's Manifest.plist.</summary>
    public class AppleApplicationUtils : IAppleApplicationUtils
    {
        private const string ViberBundleId = "com.viber";

        public Task<string> GetViberApplicationVersion(DirectoryInfo backup) => Task.Run(() =>
        {
            var path = Path.Combine(backup.FullName, "Manifest.plist");
            if (!File.Exists(path)) return null;
            using (var manifest = BackupCrypto.ReadPlist(path))
            {
                var app = (manifest["Applications"] as PlistDict)?[ViberBundleId] as PlistDict;
                return app == null ? null : BackupCrypto.Str(app["CFBundleShortVersionString"]) ?? BackupCrypto.Str(app["CFBundleVersion"]);
            }
        });
    }
}
