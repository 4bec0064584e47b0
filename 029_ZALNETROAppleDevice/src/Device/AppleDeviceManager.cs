using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ZALNETRO.AppleDevice.Exceptions;
using ZALNETRO.Enums.RecoveryLibWrapper;
using ZALNETRO.Infrastructure.Exceptions;
using ZALNETRO.LibImobileDevice.Lockdown;
using ZALNETRO.LibImobileDevice.Plist;
using ZALNETRO.Utils;
using BackupClient = ZALNETRO.LibImobileDevice.Backup.Client;
using LibDevice = ZALNETRO.LibImobileDevice.Device.Device;
using LockdownClient = ZALNETRO.LibImobileDevice.Lockdown.Client;

namespace ZALNETRO.AppleDevice.Device
{
    /// <summary>
    /// Each call opens its own device and lockdown connections and disposes them before it returns,
    /// so nothing is shared between calls.
    /// </summary>
    public class AppleDeviceManager : IAppleDeviceManager
    {
        private const string Label = "ZALNETRO";
        // mobilebackup2's error code when the computer lacks the space for the backup.
        private const int ErrorNotEnoughSpace = 105;

        public event EventHandler<DecryptDeviceProcessProgressUpdatedEventArgs> DecryptDeviceProcessProgressUpdated;
        public event EventHandler<DownloadDeviceBackupProgressUpdatedEventArgs> DownloadBackupProcessProgressUpdated;
        // No caller asks for synced media, so there is no such progress.
        public event EventHandler<DownloadSyncedMediaProgressUpdatedEventArgs> DownloadSyncedPicturesProgressUpdated { add { } remove { } }
        public event EventHandler<CancelDownloadBackupEventArgs> CancelDownloadBackup;

        public Task<Tuple<bool, string>> TryGetRealDeviceNameAsync(string udid) => Task.Run(() =>
        {
            try
            {
                return Tuple.Create(true, WithLockdown(udid, false, l => l.GetDeviceName()));
            }
            catch (Exception)
            {
                // Any failure, including an unreachable device, gives (false, null) instead of an
                // exception.
                return Tuple.Create(false, (string)null);
            }
        });

        /// <summary>
        /// Trust is judged only from the pair record file on this computer; the device is not
        /// contacted.
        /// </summary>
        public Task<bool> IsTrustedAsync(string udid) => Task.FromResult(File.Exists(PairRecordPath(udid)));

        /// <summary>
        /// For a missing record this gives File.GetLastWriteTime's fixed placeholder time, not an
        /// exception.
        /// </summary>
        public Task<DateTime> GetLockDownFileLastModifiedDate(string udid) => Task.FromResult(File.GetLastWriteTime(PairRecordPath(udid)));

        public Task<bool> TryPassConsentScreenAsync(string udid) => Run(() =>
        {
            using (var device = new LibDevice(udid))
            {
                LockdownError error;
                try
                {
                    // Pairs when needed and opens a session: success means the device trusts us.
                    using (new LockdownClient(device, Label, true)) return true;
                }
                catch (LockdownErrorException e)
                {
                    error = e.Error;
                }
                // A pair record the device no longer accepts: pair anew.
                if (error == LockdownError.InvalidHostId || error == LockdownError.InvalidPairRecord)
                {
                    // A second client without a session does the pairing. A failed Pair overwrites
                    // error, which the checks below then handle.
                    using (var lockdown = new LockdownClient(device, Label))
                        if (lockdown.Pair(out error)) return true;
                }
                // A pending trust dialog or a refusal means not trusted yet and returns false.
                // Every other lockdown error is rethrown.
                if (error == LockdownError.PairingDialogResponsePending || error == LockdownError.PairingFailed) return false;
                throw new LockdownErrorException(error);
            }
        });

        public Task<string> GetOSDeviceVersion(string udid) => Run(() => WithLockdown(udid, false, l => Value(l, null, "ProductVersion", BackupCrypto.Str)));

        public Task<bool> QueryIphoneBackupEncryptedAsync(string udid) =>
            Run(() => WithLockdown(udid, true, l => Value(l, "com.apple.mobile.backup", "WillEncrypt", n => n is PlistValue v && v.NodeType == PlistNodeType.Boolean && v.BoolValue)));

        public Task<bool> QueryIphoneBackupEncryptedAsync(DirectoryInfo backup) => Task.Run(() => BackupCrypto.IsEncrypted(backup));

        /// <summary>Asks the device to change its backup password to itself, which it refuses for a wrong one.</summary>
        public Task<bool> ValidateDevicePasscodeAsync(string udid, string pass) => Run(() => WithBackupClient(udid, (lockdown, client) =>
        {
            using (var options = PlistNode.CreateDict(true))
            {
                options.Add("OldPassword", pass);
                options.Add("NewPassword", pass);
                client.SendRequest("ChangePassword", udid, udid, options);
            }
            // Any file messages in this exchange are served from the temp folder. Code 0 means the
            // device accepted the password as the old one.
            return new DeviceLinkSession(client, udid, Path.GetTempPath(), CancellationToken.None).Run(out _) == 0;
        }));

        public Task<bool> ValidateItunesPasscodeAsync(DirectoryInfo backup, string pass, CancellationToken token) =>
            Task.Run(() => BackupCrypto.ValidatePassword(backup, pass), token);

        public Task<long> DownloadBackupAsync(string udid, string osVersion, bool incremental, string backupPath, string incrementalFolder, CancellationToken token, bool syncedMedia) =>
            Run(() => WithBackupClient(udid, (lockdown, client) =>
            {
                // The space used on the device stands in for the backup size. For example, 64 GB
                // capacity with 20 GB available needs 44 GB free on the drive holding backupPath.
                // A value that is missing or not an unsigned integer reads as 0.
                var needed = (long)(Value(lockdown, "com.apple.disk_usage", "TotalDataCapacity", UInt) - Value(lockdown, "com.apple.disk_usage", "TotalDataAvailable", UInt));
                if (needed > new DriveInfo(Path.GetPathRoot(Path.GetFullPath(backupPath))).AvailableFreeSpace)
                    throw new NotEnoughSpaceException("Not enough free space for the device backup.", needed);
                // The folder and its Info.plist exist before the Backup request is sent, since the
                // session writes into this folder.
                Directory.CreateDirectory(backupPath);
                WriteInfoPlist(lockdown, udid, backupPath);
                using (var options = PlistNode.CreateDict(true))
                {
                    // An incremental backup lets the device send only what changed since the last one.
                    if (!incremental) options.Add("ForceFullBackup", true);
                    client.SendRequest("Backup", udid, udid, options);
                }
                var session = new DeviceLinkSession(client, udid, backupPath, token)
                {
                    Progress = p => DownloadBackupProcessProgressUpdated?.Invoke(this, new DownloadDeviceBackupProgressUpdatedEventArgs(p))
                };
                // Blocks until the device sends its final process message or disconnects.
                var code = session.Run(out var description);
                // The device gives no size here, so the exception carries 0 as the amount needed.
                if (code == ErrorNotEnoughSpace) throw new NotEnoughSpaceException(description, 0);
                if (code != 0)
                {
                    // A failure after some files arrived first reports how many came. If the token
                    // was cancelled meanwhile, the cancellation is thrown instead of the device
                    // error.
                    if (session.FilesReceived > 0)
                    {
                        CancelDownloadBackup?.Invoke(this, new CancelDownloadBackupEventArgs(session.FilesReceived));
                        token.ThrowIfCancellationRequested();
                    }
                    throw new DeviceUnknownErrorException(description ?? $"The backup failed with error {code}.");
                }
                return session.FilesReceived;
            }));

        public Task<DirectoryInfo> DecryptIphoneBackupAsync(DirectoryInfo backup, string pass, ScanType scanType, string osVersion, CancellationToken token, bool allFiles) =>
            Task.Run(() => BackupCrypto.Decrypt(backup, pass, scanType, osVersion, token, allFiles,
                p => DecryptDeviceProcessProgressUpdated?.Invoke(this, new DecryptDeviceProcessProgressUpdatedEventArgs(p))), token);

        public Task DeleteBackupDataAsync(DirectoryInfo backup, bool forceDelete) => Task.Run(() =>
        {
            // A missing folder is a no-op; otherwise it is deleted recursively.
            if (Directory.Exists(backup.FullName)) backup.Delete(true);
        });

        public Task<IDictionary<string, string>> GetDevicesUsedForIncrementalBackup() => Task.Run(() =>
        {
            IDictionary<string, string> devices = new Dictionary<string, string>();
            // Backups with the same device name overwrite each other, and the last one enumerated
            // wins.
            foreach (var backup in IncrementalBackups()) devices[backup.Name] = backup.Udid;
            return devices;
        });

        public Task<DateTime> GetLastAvailableIncrementalBackupDate() =>
            Task.Run(() => IncrementalBackups().Select(b => b.Date).DefaultIfEmpty(DateTime.MinValue).Max());

        /// <summary>The backups this program keeps, from their Info.plist.</summary>
        private static IEnumerable<(string Name, string Udid, DateTime Date)> IncrementalBackups()
        {
            foreach (var folder in FolderUtils.GetEnigmaiTunesBackupsFolder().GetDirectories())
            {
                var path = Path.Combine(folder.FullName, "Info.plist");
                // Folders without Info.plist are skipped. The name and UDID fall back to the
                // folder name, and the date falls back to the folder's write time.
                if (!File.Exists(path)) continue;
                using (var info = BackupCrypto.ReadPlist(path))
                {
                    yield return (BackupCrypto.Str(info["Device Name"]) ?? folder.Name, BackupCrypto.Str(info["Target Identifier"]) ?? folder.Name,
                        info["Last Backup Date"] is PlistValue date && date.NodeType == PlistNodeType.Date ? date.DateValue : folder.LastWriteTime);
                }
            }
        }

        /// <summary>Where the system keeps the pair records of trusted devices.</summary>
        private static string PairRecordPath(string udid) => Path.Combine(Environment.OSVersion.Platform == PlatformID.Win32NT
            ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Apple", "Lockdown")
            : "/var/lib/lockdown", udid + ".plist");

        /// <summary>Device errors become the exceptions callers handle.</summary>
        private static Task<T> Run<T>(Func<T> work) => Task.Run(() =>
        {
            // Map runs both in the filter and for the throw, so it has to give an equivalent
            // result each time. Exceptions it leaves unchanged propagate as they were.
            try
            {
                return work();
            }
            catch (Exception ex) when (DeviceExceptionMapper.Map(ex) != ex)
            {
                throw DeviceExceptionMapper.Map(ex);
            }
        });

        private static T WithLockdown<T>(string udid, bool withSession, Func<LockdownClient, T> work)
        {
            using (var device = new LibDevice(udid))
            using (var lockdown = new LockdownClient(device, Label, withSession))
                return work(lockdown);
        }

        private static T WithBackupClient<T>(string udid, Func<LockdownClient, BackupClient, T> work)
        {
            using (var device = new LibDevice(udid))
            using (var lockdown = new LockdownClient(device, Label, true))
            using (var service = lockdown.StartBackupService())
            using (var client = new BackupClient(device, service))
            {
                // This version exchange has to come before any request that work sends.
                client.VersionExchange(2.0, 2.1);
                return work(lockdown, client);
            }
        }

        private static T Value<T>(LockdownClient lockdown, string domain, string key, Func<PlistNode, T> read)
        {
            using (var node = lockdown.GetValue(domain, key)) return read(node);
        }

        /// <summary>
        /// A missing or non-integer node reads as 0.
        /// </summary>
        private static ulong UInt(PlistNode node) => node is PlistValue v && v.NodeType == PlistNodeType.Uint ? v.UintValue : 0;

        /// <summary>The Info.plist iTunes writes beside a backup.</summary>
        private static void WriteInfoPlist(LockdownClient lockdown, string udid, string backupPath)
        {
            using (var info = PlistNode.CreateDict(true))
            {
                foreach (var (name, key) in new[] { ("Device Name", "DeviceName"), ("Display Name", "DeviceName"), ("Product Type", "ProductType"),
                             ("Product Version", "ProductVersion"), ("Build Version", "BuildVersion"), ("Serial Number", "SerialNumber") })
                {
                    // Values the device does not return are left out of Info.plist.
                    var value = lockdown.GetValue(null, key);
                    if (value != null) info.Add(name, value);
                }
                // This is local time.
                info.Add("Last Backup Date", DateTime.Now);
                info.Add("Target Identifier", udid);
                info.Add("Unique Identifier", udid.ToUpperInvariant());
                File.WriteAllText(Path.Combine(backupPath, "Info.plist"), PlistNode.WriteToXml(info));
            }
        }
    }
}
