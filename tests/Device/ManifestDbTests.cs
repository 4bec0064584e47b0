using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Xunit;
using ZALNETRO.Apple.Common.Data;
using ZALNETRO.Apple.Common.Utils;
using ZALNETRO.Enums.RecoveryLibWrapper;

namespace Tests.DeviceLayer
{
    public class ManifestDbTests
    {
        internal static void CreateManifestDb(string path, params (string domain, string relativePath)[] files)
        {
            using (var c = new SQLiteConnection($"data source={path}; Version = 3;"))
            {
                c.Open();
                using (var cmd = new SQLiteCommand("CREATE TABLE Files (fileID TEXT PRIMARY KEY, domain TEXT, relativePath TEXT, flags INTEGER, file BLOB)", c))
                    cmd.ExecuteNonQuery();
                foreach (var (domain, relativePath) in files)
                    using (var cmd = new SQLiteCommand("INSERT INTO Files VALUES (@id, @d, @p, 1, @f)", c))
                    {
                        cmd.Parameters.AddWithValue("@id", Sha1Utils.SHA1HashStringForUTF8String(domain + "-" + relativePath));
                        cmd.Parameters.AddWithValue("@d", domain);
                        cmd.Parameters.AddWithValue("@p", relativePath);
                        cmd.Parameters.AddWithValue("@f", new byte[] { 0 });
                        cmd.ExecuteNonQuery();
                    }
            }
        }

        [Fact]
        public void LooksUpDatabasesAndAttachmentsByScanType()
        {
            var db = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
            const string wa = "AppDomainGroup-group.net.whatsapp.WhatsApp.shared";
            CreateManifestDb(db, (wa, "ChatStorage.sqlite"), (wa, "Message/Media/a/b/photo.jpg"), (wa, "Message/Media/a/b/notes.txt"),
                ("HomeDomain", "Library/SMS/sms.db"), ("HomeDomain", "Library/AddressBook/AddressBook.sqlitedb"),
                ("HomeDomain", "Library/CallHistory/call_history.db"), ("HomeDomain", "Library/CallHistoryDB/CallHistory.storedata"));
            try
            {
                var whatsApp = ManifestDBUtils.GetHashFilesForScanType(db, ScanType.WhatsApp, "14.2").Select(f => f.RelativePath).ToList();
                Assert.Equal(new[] { "ChatStorage.sqlite", "Message/Media/a/b/photo.jpg" }, whatsApp);

                // Messages also pull in the contacts database; call history follows the iOS version.
                var paths = ManifestDBUtils.GetHashFilesForScanType(db, ScanType.Messages | ScanType.CallHistory, "9.3").Select(f => f.RelativePath).ToList();
                Assert.Equal(new[] { "Library/SMS/sms.db", "Library/AddressBook/AddressBook.sqlitedb", "Library/CallHistoryDB/CallHistory.storedata" }, paths);

                Assert.Empty(ManifestDBUtils.GetHashFilesForScanType(db, ScanType.WhatsApp, "14"));
            }
            finally { SQLiteConnection.ClearAllPools(); File.Delete(db); }
        }

        [Fact]
        public void BackupFolderLayoutDependsOnMajorVersion()
        {
            Assert.Equal("abcd", 9.ResolveIOSBackupFolderStructure("abcd"));
            Assert.Equal(Path.Combine("ab", "abcd"), 10.ResolveIOSBackupFolderStructure("abcd"));
        }
    }
}
