using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using ED.Shared.Data;
using Ninject;
using Ninject.Extensions.Logging.Log4net;
using Tests.Config;
using Xunit;
using ZALNETRO.Apple.Common.Utils;
using ZALNETRO.AppleDevice.Applications;
using ZALNETRO.Enums;
using ZALNETRO.Enums.RecoveryLibWrapper;
using ZALNETRO.Infrastructure.Exceptions;
using ZALNETRO.LibImobileDevice.Plist;
using ZALNETRO.RecoveryLib;
using ZALNETRO.RecoveryLib.Data;
using ZALNETRO.RecoveryLib.DIModules;
using ZALNETRO.RecoveryLib.EventArgs;
using ZALNETRO.Scanning;
using ZALNETRO.Scanning.DIModules;
using ZALNETRO.Tracking;
using ZALNETRO.XMLConfigurator;

namespace Tests.Recovery
{
    [Collection("AppSettings")]
    public class ScanTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "scan-" + Guid.NewGuid());
        private readonly List<(string domain, string path)> _files = new List<(string, string)>();
        private readonly ConcurrentQueue<ItemsExtractedEventArgs> _extracted = new ConcurrentQueue<ItemsExtractedEventArgs>();
        private readonly StandardKernel _kernel;
        private string Backup => Path.Combine(_root, "backup");

        public ScanTests()
        {
            // The tool's start: an empty user folder, the placeholder configurl (no configuration server).
            var config = ConfigurationTests.Provider("https://www.vendor.example/config/ER01/config_{0}.xml", Directory.CreateDirectory(Path.Combine(_root, "user")));
            Assert.Throws<NoInternetException>(() => config.LoadConfiguration(new CultureInfo("en-US")));
            _kernel = new StandardKernel(new NinjectSettings(), new Log4NetModule(), new RecoveryLibModule(), new ScanningModule());
            _kernel.Bind<IConfigurationProvider>().ToMethod(c => config);
            _kernel.Bind<IMixPanelAnalyticsApi>().ToMethod(c => new MixPanelAnalyticsApi(new Log4NetLogger(typeof(ScanTests))));
            _kernel.Bind<IAppleApplicationUtils>().To<AppleApplicationUtils>();
        }

        public void Dispose()
        {
            SQLiteConnection.ClearAllPools();
            if (Directory.Exists(_root)) Directory.Delete(_root, true);
        }

        /// <summary>A file of the backup at its SHA-1 name; with sql, an SQLite database.</summary>
        private string Add(string domain, string path, byte[] content = null, string sql = null)
        {
            _files.Add((domain, path));
            var id = Sha1Utils.SHA1HashStringForUTF8String(domain + "-" + path);
            var file = Path.Combine(Backup, 16.ResolveIOSBackupFolderStructure(id));
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            if (content != null) File.WriteAllBytes(file, content);
            if (sql != null) Sql(file, sql);
            return file;
        }

        private static void Sql(string db, string sql)
        {
            using (var c = new SQLiteConnection($"data source={db}; Version = 3;"))
            {
                c.Open();
                using (var cmd = new SQLiteCommand(sql, c)) cmd.ExecuteNonQuery();
            }
        }

        /// <summary>Apple Notes body: gzipped protobuf with the text at the place the notes parser reads it.</summary>
        private static string NoteBlob(string text)
        {
            var t = Encoding.UTF8.GetBytes(text);
            var proto = new byte[] { 8, 0, 0x12, (byte)(t.Length + 8), 8, 0, 0x10, 0, 0x1a, (byte)(t.Length + 4), 0x12, (byte)t.Length }.Concat(t).Concat(new byte[] { 0x1a, 0 }).ToArray();
            using (var ms = new MemoryStream())
            {
                using (var gz = new GZipStream(ms, CompressionMode.Compress)) gz.Write(proto, 0, proto.Length);
                return "X'" + BitConverter.ToString(ms.ToArray()).Replace("-", "") + "'";
            }
        }

        private void BuildBackup(bool withCalls)
        {
            Add("HomeDomain", "Library/SMS/sms.db", sql: @"CREATE TABLE handle (ROWID INTEGER PRIMARY KEY, id TEXT);
                CREATE TABLE message (ROWID INTEGER PRIMARY KEY, guid TEXT, text TEXT, date INTEGER, is_from_me INTEGER, handle_id INTEGER, service TEXT);
                CREATE TABLE attachment (ROWID INTEGER PRIMARY KEY, filename TEXT);
                CREATE TABLE message_attachment_join (message_id INTEGER, attachment_id INTEGER);
                INSERT INTO handle VALUES (1, '+15550100');
                INSERT INTO message VALUES (1, 'g1', 'Hi Alice', 700000000000000000, 1, 1, 'iMessage'), (2, 'g2', 'Look', 700000100000000000, 0, 1, 'SMS');
                INSERT INTO attachment VALUES (1, '~/Library/SMS/Attachments/ab/01/IMG_1.jpg');
                INSERT INTO message_attachment_join VALUES (2, 1);");
            Add("MediaDomain", "Library/SMS/Attachments/ab/01/IMG_1.jpg", new byte[] { 1, 2, 3 });
            Add("HomeDomain", "Library/AddressBook/AddressBook.sqlitedb", sql: @"CREATE TABLE ABPerson (ROWID INTEGER PRIMARY KEY, First TEXT, Middle TEXT, Last TEXT, Organization TEXT);
                CREATE TABLE ABMultiValue (UID INTEGER PRIMARY KEY, record_id INTEGER, property INTEGER, value TEXT);
                CREATE TABLE ABMultiValueEntryKey (value TEXT);
                CREATE TABLE ABMultiValueEntry (parent_id INTEGER, key INTEGER, value TEXT);
                INSERT INTO ABPerson VALUES (1, 'Alice', NULL, 'Smith', NULL), (2, 'Bob', NULL, NULL, 'Acme');
                INSERT INTO ABMultiValue VALUES (1, 1, 3, '+1 555 0100'), (2, 2, 4, 'bob@acme.test'), (3, 1, 5, NULL);
                INSERT INTO ABMultiValueEntryKey VALUES ('City'), ('ZIP');
                INSERT INTO ABMultiValueEntry VALUES (3, 1, 'Paris'), (3, 2, '75001');");
            if (withCalls)
                Add("HomeDomain", "Library/CallHistoryDB/CallHistory.storedata", sql: @"CREATE TABLE ZCALLRECORD (Z_PK INTEGER PRIMARY KEY, ZADDRESS TEXT, ZDATE REAL, ZDURATION REAL, ZORIGINATED INTEGER, ZANSWERED INTEGER, ZCALLTYPE INTEGER);
                    INSERT INTO ZCALLRECORD VALUES (1, '+15550100', 700000000, 62.5, 1, 1, 1), (2, '+15550199', 700000500, 0, 0, 0, 1);");
            Add("AppDomainGroup-group.com.apple.notes", "NoteStore.sqlite", sql: @"CREATE TABLE ZICNOTEDATA (Z_PK INTEGER PRIMARY KEY, ZDATA BLOB);
                CREATE TABLE ZICCLOUDSYNCINGOBJECT (Z_PK INTEGER PRIMARY KEY, ZTITLE1 TEXT, ZSNIPPET TEXT, ZCREATIONDATE3 REAL, ZMODIFICATIONDATE1 REAL, ZNOTEDATA INTEGER);
                INSERT INTO ZICNOTEDATA VALUES (1, " + NoteBlob("Milk and eggs") + @");
                INSERT INTO ZICCLOUDSYNCINGOBJECT VALUES (1, 'Shopping', 'Milk', 700000000, 700000000, 1), (2, 'Notes', NULL, NULL, NULL, NULL);");
            Add("CameraRollDomain", "Media/PhotoData/Photos.sqlite", sql: @"CREATE TABLE ZASSET (Z_PK INTEGER PRIMARY KEY, ZFILENAME TEXT, ZDIRECTORY TEXT, ZDATECREATED REAL, ZTRASHEDSTATE INTEGER, ZKIND INTEGER);
                CREATE TABLE ZADDITIONALASSETATTRIBUTES (ZASSET INTEGER, ZORIGINALFILESIZE INTEGER);
                INSERT INTO ZASSET VALUES (1, 'IMG_0001.JPG', 'DCIM/100APPLE', 700000000, 0, 0);
                INSERT INTO ZADDITIONALASSETATTRIBUTES VALUES (1, 4);");
            Add("CameraRollDomain", "Media/DCIM/100APPLE/IMG_0001.JPG", new byte[] { 9, 8, 7, 6 });
            Sql(Path.Combine(Backup, "Manifest.db"), "CREATE TABLE Files (fileID TEXT PRIMARY KEY, domain TEXT, relativePath TEXT, flags INTEGER, file BLOB);" + string.Concat(_files.Select(f =>
                $"INSERT INTO Files VALUES ('{Sha1Utils.SHA1HashStringForUTF8String(f.domain + "-" + f.path)}', '{f.domain}', '{f.path}', 1, X'00');")));
            using (var plist = PlistNode.CreateDict(true))
            {
                var lockdown = PlistNode.CreateDict();
                lockdown.Add("ProductVersion", "16.0");
                plist.Add("Lockdown", lockdown);
                plist.Add("IsEncrypted", false);
                File.WriteAllBytes(Path.Combine(Backup, "Manifest.plist"), PlistNode.WriteToBinary(plist));
            }
        }

        /// <summary>Scans the backup (as a local backup folder) to the end; the scan's folder.</summary>
        private ScanDescription Scan(IScanning scanning)
        {
            var user = new DirectoryInfo(Path.Combine(_root, "user"));
            scanning.Init(user);
            _kernel.Get<IManifestProvider>().Init(user, "Recovery");
            _kernel.Get<IRecoveryDataProvider>().Init(user);
            var done = new TaskCompletionSource<bool>();
            scanning.ItemsExtracted += (s, e) => _extracted.Enqueue(e);
            scanning.ScanStatusChanged += (s, e) => { if (e.Status == RecoveryProgress.Finished) done.TrySetResult(true); };
            var description = new ScanDescription
            {
                ScanId = Guid.NewGuid(), DeviceType = DeviceType.Iphone, BackupSource = BackupSource.FromApp, BackupLocation = Backup, DeviceId = "udid",
                DeviceOsVersion = "16.0", ScanTypes = ScanType.Contacts | ScanType.Messages | ScanType.CallHistory | ScanType.Notes | ScanType.Photo
            };
            Assert.Equal(description.ScanId, scanning.StartScan(description, new DirectoryInfo(Backup), false));
            Assert.True(done.Task.Wait(TimeSpan.FromSeconds(60)), "scan did not finish");
            return description;
        }

        private List<T> Found<T>(ScanType type) => _extracted.Where(e => e.ScanType == type && !e.IsRecovered).SelectMany(e => e.Items).Cast<T>().ToList();

        [Fact]
        public void ScansBackupAndReadsTheSavedScanBack()
        {
            BuildBackup(true);
            var scanning = _kernel.Get<IScanning>();
            var description = Scan(scanning);
            var folder = Path.Combine(_root, "user", "Scans", description.ScanId.ToString());

            Assert.Equal("1.0", scanning.GetQueryFileVersion(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "querys.xml")).Result);
            Assert.Equal(new[] { "Alice Smith", "Bob" }, Found<Contact>(ScanType.Contacts).Select(c => c.Name));
            Assert.Equal("Paris", Found<Contact>(ScanType.Contacts)[0].Addresses.Single().City);
            Assert.Equal(new[] { "Hi Alice", "Look" }, Found<Message>(ScanType.Messages).Select(m => m.Text));
            Assert.Equal(new[] { "Alice Smith", null }, Found<Call>(ScanType.CallHistory).Select(c => c.Name));
            Assert.Equal(new[] { CallType.Outgoing, CallType.Missed }, Found<Call>(ScanType.CallHistory).Select(c => c.Type).ToArray());
            var note = Found<Note>(ScanType.Notes).Single();
            Assert.Equal(("Shopping", "Milk and eggs"), (note.Title, note.Notes));
            Assert.True(File.Exists(Found<Photo>(ScanType.Photo).Single().Path));
            Assert.DoesNotContain(_extracted, e => e.IsRecovered && e.Items.Count > 0);
            foreach (var file in new[] { "manifest.json", "contacts.dat", "messages.dat", "calls.dat", "notes.dat", "photos.dat" })
                Assert.True(File.Exists(Path.Combine(folder, file)), file);

            var saved = _kernel.Get<IManifestProvider>().ListSavedScansAsync(DeviceType.Iphone, BackupSource.FromAll).Result.Single();
            Assert.Equal((description.ScanId, true), (saved.ScanId, saved.IsProcessed));
            var data = _kernel.Get<IRecoveryDataProvider>();
            var withAttachment = data.GetMessagesAsync(saved, new long[] { 1 }).Result.Single();
            Assert.Equal("Look", withAttachment.Text);
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(withAttachment.FirstAttachment.Path));
            Assert.Equal(2, data.GetCallsAsync(saved).Result.Count);
            Assert.Equal("Bob", data.GetContactsAsync(saved, new long[] { 2 }).Result.Single().Name);
            var photo = data.GetPhotosAsync(saved).Result.Single();
            Assert.Equal("DCIM/100APPLE", photo.MediaDescription.FolderPathName);
            Assert.Equal(Path.Combine(folder, "photos"), photo.FolderName);
        }

        [Fact]
        public void SameFileNameInTwoCameraFoldersIsCopiedForBoth()
        {
            Add("CameraRollDomain", "Media/DCIM/101APPLE/IMG_0001.JPG", new byte[] { 5, 4 });
            BuildBackup(false);
            Sql(Path.Combine(Backup, 16.ResolveIOSBackupFolderStructure(Sha1Utils.SHA1HashStringForUTF8String("CameraRollDomain-Media/PhotoData/Photos.sqlite"))),
                "INSERT INTO ZASSET VALUES (2, 'IMG_0001.JPG', 'DCIM/101APPLE', 700000100, 0, 0);");
            Scan(_kernel.Get<IScanning>());

            var photos = Found<Photo>(ScanType.Photo);
            Assert.Equal(2, photos.Count);
            Assert.All(photos, p => Assert.True(File.Exists(p.Path)));
        }

        [Fact]
        public void BackupMissingOneDatabaseScansTheOthers()
        {
            BuildBackup(false);
            var description = Scan(_kernel.Get<IScanning>());

            Assert.Empty(Found<Call>(ScanType.CallHistory));
            Assert.Equal(2, Found<Message>(ScanType.Messages).Count);
            Assert.Single(Found<Note>(ScanType.Notes));
            var folder = Path.Combine(_root, "user", "Scans", description.ScanId.ToString());
            Assert.False(File.Exists(Path.Combine(folder, "calls.dat")));
            Assert.True(File.Exists(Path.Combine(folder, "messages.dat")));
        }

        [Fact]
        public void AppBackupsAreAddedReadAndUpdated()
        {
            var manifest = _kernel.Get<IManifestProvider>();
            manifest.Init(Directory.CreateDirectory(Path.Combine(_root, "user")), "Recovery");
            var backup = Directory.CreateDirectory(Backup);
            var error = Assert.Throws<AggregateException>(() => manifest.AddAppBackupManifestAsync(backup).Wait());
            Assert.IsType<NotBackupException>(error.InnerException);

            File.WriteAllBytes(Path.Combine(Backup, "Manifest.db"), new byte[0]);
            using (var info = PlistNode.CreateDict(true))
            using (var plist = PlistNode.CreateDict(true))
            {
                info.Add("Device Name", "Test iPhone");
                info.Add("Unique Identifier", "udid");
                info.Add("Product Version", "16.0");
                File.WriteAllText(Path.Combine(Backup, "Info.plist"), PlistNode.WriteToXml(info));
                plist.Add("IsEncrypted", true);
                File.WriteAllBytes(Path.Combine(Backup, "Manifest.plist"), PlistNode.WriteToBinary(plist));
            }
            manifest.AddAppBackupManifestAsync(backup).Wait();
            var listed = manifest.GetAppBackupManifestByDeviceID(DeviceType.Iphone, "udid");
            Assert.Equal(("Test iPhone", "16.0", true, Backup), (listed.DeviceName, listed.DeviceOsVersion, listed.IsEncrypted, listed.BackupLocation));

            listed.IsProcessed = true;
            manifest.UpdateManifest(ManifestProvider.ScanType.IosDevice, listed);
            Assert.True(manifest.ListAppBackupManifestsAsync(new List<DirectoryInfo> { new DirectoryInfo(_root) }).Result.Single().IsProcessed);
        }

        [Fact]
        public void CancelWithoutScanReturns()
        {
            Assert.True(_kernel.Get<IScanning>().CancelScan().Wait(TimeSpan.FromSeconds(5)));
        }

        [Fact]
        public void AttachmentSizeCountsOnce()
        {
            Directory.CreateDirectory(_root);
            var file = Path.Combine(_root, "a.jpg");
            File.WriteAllBytes(file, new byte[1000]);
            var with = new Message(1, 0, "g", "hi", "+1", false, "2024-01-01", 1, 1, 1, file, null, null, null);
            var without = new Message(1, 0, "g", "hi", "+1", false, "2024-01-01", 1, 1, 1, null, null, null, null);
            Assert.Equal(1000UL, with.DataSize - without.DataSize);
            var whatsApp = new WhatsappMessage(1, 0, 1, "2024-01-01", "hi", 1, file, null, null);
            Assert.Equal(1000UL, whatsApp.DataSize - new WhatsappMessage(1, 0, 1, "2024-01-01", "hi", 1, null, null, null).DataSize);
        }

        [Fact]
        public void DatabaseDatesAreDayFirstOnAMonthFirstMachine()
        {
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
            try
            {
                var date = new DateTime(2024, 12, 13, 9, 30, 0);
                Assert.Equal(date, new Photo(1, false, "p", "13/12/2024 09:30", false, null, null, 0, null, ContentType.Images).CreatedAt);
                Assert.Equal(date, new Video(1, false, "v", "13/12/2024 09:30", false, null, null, 0, null, ContentType.Videos).CreatedAt);
                Assert.Equal(date, new WhatsappMessage(1, 0, 1, "13/12/2024 09:30", "hi", 1, null, null, null).DateStamp);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
