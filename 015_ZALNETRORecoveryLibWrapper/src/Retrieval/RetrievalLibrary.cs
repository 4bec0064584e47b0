using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ED.Shared.Data;
using Ninject.Extensions.Logging;
using ZALNETRO.Apple.Common.Data;
using ZALNETRO.Apple.Common.Utils;
using ZALNETRO.AppleDevice.Applications;
using ZALNETRO.Enums;
using ZALNETRO.Enums.RecoveryLibWrapper;
using ZALNETRO.RecoveryLib.EventArgs;
using ZALNETRO.RecoveryLibWrapper.Responses;
using ZALNETRO.Utils.DefferedEvent;

namespace ZALNETRO.RecoveryLibWrapper
{
    /// <summary>
    /// Retrieval.IRetrievalLibrary: the existing rows of each type, read with the query file's queries.
    /// </summary>
    public partial class RecoveryLibrary
    {
        public event EventHandler<ItemsExtractedEventArgs> ItemsFound;
        public event EventHandler<ScanStatusChangedEventArgs> ItemsScanStatusChanged;
        public event EventHandler<Message> RetrievedAttachmentUpdated;
        public event EventHandler<List<Contact>> ContactsProcessed;

        /// <summary>
        /// Raises ItemsFound (awaited) under scanId for each type with items; media and attachments
        /// are only located (descriptors), not copied. Returns the contacts read for name lookup,
        /// also when Contacts is not asked for; null when the OS version does not parse.
        /// </summary>
        public Task<List<BasicData>> GetAllData(Guid scanId, DirectoryInfo backupDir, DirectoryInfo outputDir, ScanType scanType,
            string deviceOsVersion, BackupSource backupSource, CancellationToken cancellationToken) => Task.Run(async () =>
        {
            if (!Version.TryParse(deviceOsVersion, out var iOSVersion)) return null;
            _lockObject = _lockObject ?? new object();
            _backupSource = backupSource;
            _cancelScan = false;
            using (cancellationToken.Register(() => _cancelScan = true))
            {
                var types = scanType.GetScanTypes().ToList();
                List<ManifestDbData> manifestData = null;
                if (types.Contains(ScanType.Photo) || types.Contains(ScanType.Video))
                {
                    manifestData = ManifestDBUtils.GetManifestDbFiles(Path.Combine(backupDir.FullName, "Manifest.db"));
                    if (manifestData.Count == 0)
                        manifestData = ManifestDBUtils.GetManifestDbFiles(Path.Combine(backupDir.FullName, "ManifestDecrypted.db"));
                }
                var contacts = types.Any(t => t == ScanType.Contacts || t == ScanType.CallHistory || t == ScanType.Messages)
                    ? RetrieveType(ScanType.Contacts, backupDir, outputDir, iOSVersion, deviceOsVersion, null, null)
                    : new List<BasicData>();
                ContactsProcessed?.Invoke(this, contacts.Cast<Contact>().ToList());
                foreach (var type in types)
                {
                    if (_cancelScan) break;
                    var items = type == ScanType.Contacts ? contacts : RetrieveType(type, backupDir, outputDir, iOSVersion, deviceOsVersion, contacts, manifestData);
                    if (items.Count > 0 && ItemsFound != null)
                        await ItemsFound.InvokeAsync(this, new ItemsExtractedEventArgs(scanId, false, type, items));
                }
                return contacts;
            }
        });

        /// <summary>
        /// Runs the type's queries in order on their databases in the backup; a query without file id
        /// or whose database is missing ends the type. Items of later queries take ids after the
        /// earlier ones; "contacts_images" adds pictures to the contacts read before it.
        /// </summary>
        private List<BasicData> RetrieveType(ScanType type, DirectoryInfo backupDir, DirectoryInfo outputDir, Version iOSVersion,
            string deviceOsVersion, List<BasicData> contacts, List<ManifestDbData> manifestData)
        {
            var items = new List<BasicData>();
            var version = type != ScanType.Viber ? deviceOsVersion
                : _backupSource != BackupSource.FromCloud ? _appleApplicationUtils.GetViberApplicationVersion(backupDir).Result ?? "9.4" : "9.4";
            var queries = GetQueryForScanType(type, version);
            foreach (var queryObj in queries == null ? new List<QueryDataObject>() : QueryData.Deserialize(queries))
            {
                if (_cancelScan || string.IsNullOrEmpty(queryObj.hashname) || string.IsNullOrEmpty(queryObj.query)) break;
                var dbPath = Path.Combine(backupDir.FullName, iOSVersion.Major.ResolveIOSBackupFolderStructure(queryObj.hashname));
                if (!File.Exists(dbPath)) break;
                if (!IsDatabaseReadable(dbPath))
                    DataBaseIsCorruptedOrNotReadable?.Invoke(this, new DatabaseUnreadableEventArgs(type, _backupSource, "IsDatabaseReadable() returned false"));
                if (type == ScanType.Contacts && queryObj.subname == "contacts_images")
                {
                    UpdateContactWithPictureFromDb(dbPath, backupDir, outputDir, items, queryObj.query);
                    continue;
                }
                var data = GetDataFromQuery(type, dbPath, queryObj.query, backupDir, outputDir, deviceOsVersion, contacts, queryObj.subname, manifestData);
                var maxId = items.Count == 0 ? 0 : items.Max(x => x.Id);
                if (items.Count > 0) data.ForEach(x => x.Id = ++maxId);
                items.AddRange(data);
            }
            return items;
        }
    }
}

namespace ZALNETRO.RecoveryLibWrapper.Retrieval
{
    /// <summary>RecoveryLibrary as the retrieval library, an instance of its own.</summary>
    public class RetrievalLibrary : RecoveryLibWrapper.RecoveryLibrary
    {
        public RetrievalLibrary(ILogger logger, IAppleApplicationUtils appleApplicationUtils) : base(logger, appleApplicationUtils)
        {
        }
    }
}
