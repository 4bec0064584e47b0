using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Ninject.Extensions.Logging;
using ZALNETRO.Enums;
using ZALNETRO.LibImobileDevice.Plist;
using ZALNETRO.RecoveryLib.Data;
using ZALNETRO.Utils;

namespace ZALNETRO.RecoveryLib
{
    /// <summary>
    /// Each saved scan folder (userFolder/Scans/id) holds its ScanDescription as JSON; the app's
    /// iTunes backups and downloaded iCloud backups are listed in two JSON files in userFolder.
    /// </summary>
    public class ManifestProvider : IManifestProvider
    {
        /// <summary>Which backups list UpdateManifest changes.</summary>
        public enum ScanType { IosDevice, Cloud }

        /// <summary>
        /// Name of the JSON file inside each scan folder.
        /// </summary>
        public const string ManifestFileName = "manifest.json";

        private readonly ILogger _logger;
        private readonly object _lock = new object();
        private DirectoryInfo _userFolder;
        private string _projectName;

        public ManifestProvider(ILogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Must run before any other member, since every path is built from these two fields;
        /// nothing checks that it did.
        /// </summary>
        public void Init(DirectoryInfo userFolder, string projectName)
        {
            _userFolder = userFolder;
            _projectName = projectName;
        }

        /// <summary>
        /// A new DirectoryInfo on each use, so Exists reflects the disk at that moment.
        /// </summary>
        private DirectoryInfo ScansFolder => new DirectoryInfo(Path.Combine(_userFolder.FullName, "Scans"));

        /// <summary>
        /// For project name Foo: userFolder/FooCloudBackups.json or userFolder/FooAppBackups.json.
        /// </summary>
        private string ListPath(ScanType type) => Path.Combine(_userFolder.FullName, _projectName + (type == ScanType.Cloud ? "CloudBackups.json" : "AppBackups.json"));

        public void WriteManifest(DirectoryInfo scanLocation, DirectoryInfo backupLocation, DeviceType deviceType, BackupSource backupSource, bool calculationSize = false) =>
            WriteManifest(new FileInfo(Path.Combine(scanLocation.FullName, ManifestFileName)), backupLocation, deviceType, backupSource, calculationSize);

        public void WriteManifest(FileInfo manifestLocation, DirectoryInfo backupLocation, DeviceType deviceType, BackupSource backupSource, bool calculationSize = false) =>
            Write(manifestLocation.FullName, DescribeBackup(backupLocation, deviceType, backupSource, calculationSize));

        public void WriteManifest(DirectoryInfo scanLocation, ScanDescription manifest) =>
            Write(Path.Combine(scanLocation.FullName, ManifestFileName), manifest);

        public ScanDescription ReadManifest(DirectoryInfo manifestLocation) =>
            ReadManifest(new FileInfo(Path.Combine(manifestLocation.FullName, ManifestFileName)));

        /// <summary>
        /// Null when the file is missing or holds JSON null; malformed JSON throws.
        /// </summary>
        public ScanDescription ReadManifest(FileInfo manifestPath) =>
            manifestPath.Exists ? JsonConvert.DeserializeObject<ScanDescription>(File.ReadAllText(manifestPath.FullName)) : null;

        public Task<ScanDescription> LoadScanDescriptionAsync(DirectoryInfo directory) => Task.Run(() => ReadManifest(directory));

        public Task<List<ScanDescription>> ListSavedScansAsync(DeviceType deviceType, BackupSource backupSource) =>
            Task.Run(() => SavedScans(deviceType, backupSource).ToList());

        public bool ContainsSavedScans(DeviceType deviceType, BackupSource backupSource) => SavedScans(deviceType, backupSource).Any();

        /// <summary>
        /// A flag test: a scan matches when its source shares any bit with the one asked for, so
        /// combined flags ask for several sources.
        /// </summary>
        private IEnumerable<ScanDescription> SavedScans(DeviceType deviceType, BackupSource backupSource) =>
            (ScansFolder.Exists ? ScansFolder.EnumerateDirectories() : Enumerable.Empty<DirectoryInfo>())
            .Select(TryRead).Where(s => s != null && s.DeviceType == deviceType && (s.BackupSource & backupSource) != 0);

        /// <summary>
        /// Logged and skipped, so one bad manifest does not hide the other scans.
        /// </summary>
        private ScanDescription TryRead(DirectoryInfo scanFolder)
        {
            try
            {
                return ReadManifest(scanFolder);
            }
            catch (Exception e)
            {
                _logger.ErrorException($"Unreadable scan manifest in {scanFolder.FullName}", e);
                return null;
            }
        }

        public Task AddSavedScanAsync(ScanDescription scanDescription, DirectoryInfo backupLocation) => Task.Run(() =>
        {
            // Overwrites any earlier ScanTime with the local time of saving.
            scanDescription.ScanTime = DateTime.Now;
            // Zero counts as not measured; only then is the folder summed. A missing or empty
            // folder stays 0.
            if (scanDescription.Size == 0) scanDescription.Size = FolderSize(backupLocation);
            WriteManifest(FolderUtils.GetScanFolderForEnigmaRecovery(_userFolder, scanDescription.ScanId), scanDescription);
        });

        public Task AddSavedScanForiCloudAsync(ScanDescription scanDescription, DirectoryInfo backupLocation) => AddSavedScanAsync(scanDescription, backupLocation);

        /// <summary>
        /// Deletes userFolder/Scans/guid, one of the folders SavedScans reads.
        /// </summary>
        public Task DeleteSavedScanAsync(Guid scanGuid) =>
            Task.Run(() => FolderUtils.RecursiveDelete(new DirectoryInfo(Path.Combine(ScansFolder.FullName, scanGuid.ToString()))));

        public Task DeleteSavedScanEraserAsync(Guid scanGuid) => DeleteSavedScanAsync(scanGuid);

        public Task<List<ScanDescription>> ListAppBackupManifestsAsync(List<DirectoryInfo> directories) => Task.Run(() =>
        {
            // Serialises read-modify-write of the list file within this instance only; another
            // instance or process is not covered.
            lock (_lock)
            {
                // Entries whose backup folder is gone are dropped, and the pruned list is written
                // back below.
                var list = ReadList(ScanType.IosDevice).Where(s => Directory.Exists(s.BackupLocation)).ToList();
                // Only immediate subfolders of existing roots are candidates; missing roots are
                // skipped.
                foreach (var dir in directories.Where(d => d.Exists).SelectMany(d => d.EnumerateDirectories()))
                {
                    // Already-listed folders are matched by SamePath, so case and trailing
                    // separators do not add duplicates.
                    if (!FolderUtils.IsiTunesBackupFolderValid(dir.FullName) || list.Any(s => SamePath(s.BackupLocation, dir.FullName))) continue;
                    try
                    {
                        // New entries get a fresh ScanId; entries read from the file keep theirs.
                        list.Add(DescribeBackup(dir, DeviceType.Iphone, BackupSource.FromApp, false));
                    }
                    catch (Exception e)
                    {
                        // A bad plist skips only that folder; the rest are still listed and
                        // written.
                        _logger.ErrorException($"Unreadable backup {dir.FullName}", e);
                    }
                }
                WriteList(ScanType.IosDevice, list);
                return list;
            }
        });

        /// <summary>
        /// Blocks the caller until the pool work ends; a failure arrives wrapped in
        /// AggregateException.
        /// </summary>
        public void RefreshAppBackupManifests(DirectoryInfo itunesPath) => ListAppBackupManifestsAsync(new List<DirectoryInfo> { itunesPath }).Wait();

        public Task AddAppBackupManifestAsync(DirectoryInfo backupLocation) => Task.Run(() =>
        {
            if (!backupLocation.Exists) throw new FileNotFoundException("Backup folder not found", backupLocation.FullName);
            if (!FolderUtils.IsiTunesBackupFolderValid(backupLocation.FullName)) throw new NotBackupException(backupLocation.FullName);
            // The checks and plist reads run outside the lock; only the list update holds it.
            var description = DescribeBackup(backupLocation, DeviceType.Iphone, BackupSource.FromApp, false);
            lock (_lock)
            {
                var list = ReadList(ScanType.IosDevice);
                // Already listed: nothing is written, and the new description is discarded.
                if (list.Any(s => SamePath(s.BackupLocation, backupLocation.FullName))) return;
                list.Add(description);
                WriteList(ScanType.IosDevice, list);
            }
        });

        /// <summary>
        /// The newest BackupTime wins when a device has several backups; null when none match. Ids
        /// compare ordinally, case-sensitive.
        /// </summary>
        public ScanDescription GetAppBackupManifestByDeviceID(DeviceType deviceType, string deviceID) =>
            ReadList(ScanType.IosDevice).Where(s => s.DeviceType == deviceType && s.DeviceId == deviceID).OrderByDescending(s => s.BackupTime).FirstOrDefault();

        /// <summary>
        /// Sizes are computed inside ToList, so the token is checked before each backup and a
        /// cancel throws OperationCanceledException. Ids not listed are left out.
        /// </summary>
        public Task<List<BackupSize>> GetAppBackupsSizes(DeviceType deviceType, Guid[] scanIds, CancellationToken cancellationToken) => Task.Run(() =>
            ReadList(ScanType.IosDevice).Where(s => scanIds.Contains(s.ScanId)).Select(s =>
            {
                cancellationToken.ThrowIfCancellationRequested();
                return new BackupSize { ScanId = s.ScanId, Size = FolderSize(new DirectoryInfo(s.BackupLocation)) };
            }).ToList(), cancellationToken);

        public async Task<IList<BackupSize>> GetAppBackupsSizesAsync(DeviceType deviceType, Guid[] scanIds, CancellationToken cancellationToken) =>
            await GetAppBackupsSizes(deviceType, scanIds, cancellationToken);

        public Task<IList<ScanDescription>> ListCloudBackupManifestsAsync() => Task.Run(() => (IList<ScanDescription>)ReadList(ScanType.Cloud));

        public Task AddCloudBackupManifestAsync(ScanDescription scanDescription) => Task.Run(() =>
        {
            lock (_lock)
            {
                var list = ReadList(ScanType.Cloud);
                // One entry per device and snapshot: a re-download replaces the old entry instead
                // of adding a second.
                list.RemoveAll(s => s.DeviceId == scanDescription.DeviceId && s.SnapshotId == scanDescription.SnapshotId);
                list.Add(scanDescription);
                WriteList(ScanType.Cloud, list);
            }
        });

        public Task DeleteCloudBackupAsync(string snapshotID) => Task.Run(() =>
        {
            lock (_lock)
            {
                var list = ReadList(ScanType.Cloud);
                // Folders go before entries, so a failing delete throws before the list is written
                // and the entries stay.
                foreach (var s in list.Where(s => s.SnapshotId == snapshotID && !string.IsNullOrEmpty(s.BackupLocation)))
                    FolderUtils.RecursiveDelete(new DirectoryInfo(s.BackupLocation));
                list.RemoveAll(s => s.SnapshotId == snapshotID);
                WriteList(ScanType.Cloud, list);
            }
        });

        public ScanDescription GetIcloudBackupManifestByUdidAndSnapshot(string udid, string snapshot) =>
            ReadList(ScanType.Cloud).FirstOrDefault(s => s.DeviceId == udid && s.SnapshotId == snapshot);

        /// <summary>Replaces the entry with the same ScanId in the chosen backups list, or adds it.</summary>
        public void UpdateManifest(ScanType type, ScanDescription scanDescription)
        {
            lock (_lock)
            {
                var list = ReadList(type);
                // Removes every entry with that ScanId, so duplicates collapse into the one added.
                list.RemoveAll(s => s.ScanId == scanDescription.ScanId);
                list.Add(scanDescription);
                WriteList(type, list);
            }
        }

        private List<ScanDescription> ReadList(ScanType type)
        {
            var path = ListPath(type);
            // A missing file or JSON null gives an empty list; malformed JSON throws.
            return File.Exists(path) ? JsonConvert.DeserializeObject<List<ScanDescription>>(File.ReadAllText(path)) ?? new List<ScanDescription>() : new List<ScanDescription>();
        }

        /// <summary>
        /// Rewrites the whole file each time; entries keep the order they were added in.
        /// </summary>
        private void WriteList(ScanType type, List<ScanDescription> list) => File.WriteAllText(ListPath(type), JsonConvert.SerializeObject(list, Formatting.Indented));

        private static void Write(string path, ScanDescription description)
        {
            // Creates the scan folder first, so a manifest can be written for a new scan id.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonConvert.SerializeObject(description, Formatting.Indented));
        }

        /// <summary>
        /// Case and trailing separators are ignored: C:\Backups\A\ equals c:\backups\a. GetFullPath
        /// throws on an invalid path.
        /// </summary>
        private static bool SamePath(string a, string b) =>
            string.Equals(Path.GetFullPath(a).TrimEnd(Path.DirectorySeparatorChar), Path.GetFullPath(b).TrimEnd(Path.DirectorySeparatorChar), StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Bytes over all files in all subfolders; a null or missing folder gives 0.
        /// </summary>
        private static ulong FolderSize(DirectoryInfo dir) =>
            dir != null && dir.Exists ? (ulong)dir.EnumerateFiles("*", SearchOption.AllDirectories).Sum(f => f.Length) : 0;

        /// <summary>
        /// A new description of an iTunes backup folder, from its Info.plist and Manifest.plist.
        /// </summary>
        private static ScanDescription DescribeBackup(DirectoryInfo backup, DeviceType deviceType, BackupSource backupSource, bool calculationSize)
        {
            // Either plist may be missing; its fields then stay null or take the fallbacks below.
            using (var info = ReadPlist(Path.Combine(backup.FullName, "Info.plist")))
            using (var manifest = ReadPlist(Path.Combine(backup.FullName, "Manifest.plist")))
            {
                // Only string nodes count; a key of another type, or a missing Info.plist, yields
                // null.
                string Text(string key) => info?[key] is PlistValue v && v.NodeType == PlistNodeType.String ? v.StringValue : null;
                var date = info?["Last Backup Date"] as PlistValue;
                var encrypted = manifest?["IsEncrypted"] as PlistValue;
                // DeviceId falls back to the folder name and BackupTime to the folder's last write
                // time; Size stays 0 unless asked for.
                return new ScanDescription
                {
                    ScanId = Guid.NewGuid(),
                    DeviceType = deviceType,
                    BackupSource = backupSource,
                    BackupLocation = backup.FullName,
                    DeviceName = Text("Device Name") ?? Text("Display Name"),
                    DeviceModel = Text("Product Type"),
                    DeviceManufacturer = "Apple",
                    SerialNumber = Text("Serial Number"),
                    DeviceId = Text("Unique Identifier") ?? backup.Name,
                    DeviceImei = Text("IMEI"),
                    DeviceOs = Enums.RecoveryLibWrapper.DeviceOS.iOS,
                    DeviceOsVersion = Text("Product Version"),
                    ITunesVersion = Text("iTunes Version"),
                    BackupTime = date != null && date.NodeType == PlistNodeType.Date ? date.DateValue : backup.LastWriteTime,
                    IsEncrypted = encrypted != null && encrypted.NodeType == PlistNodeType.Boolean && encrypted.BoolValue,
                    Size = calculationSize ? FolderSize(backup) : 0
                };
            }
        }

        private static PlistDict ReadPlist(string path)
        {
            if (!File.Exists(path)) return null;
            // A plist whose root is not a dictionary gives null, like a missing file.
            return PlistNode.Parse(File.ReadAllBytes(path)) as PlistDict;
        }
    }

    /// <summary>Thrown when a folder given as an iTunes backup is not one.</summary>
    public class NotBackupException : Exception
    {
        public NotBackupException(string path) : base($"{path} is not an iTunes backup folder") { }
    }
}
