using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;
using Xunit;
using ZALNETRO.Apple.Common.Exceptions;
using ZALNETRO.Apple.Common.Utils;
using ZALNETRO.AppleDevice.Device;
using ZALNETRO.AppleDevice.Exceptions;
using ZALNETRO.Enums.RecoveryLibWrapper;
using ZALNETRO.LibImobileDevice.Plist;
using LibDevice = ZALNETRO.LibImobileDevice.Device.Device;

namespace Tests.DeviceLayer
{
    public class AppleDeviceTests
    {
        [Fact]
        public async Task WithoutDeviceTheNoDevicePathIsTaken()
        {
            // Passes only when no device is attached.
            Assert.Empty(LibDevice.GetDeviceList());
            var manager = new AppleDeviceManager();
            Assert.False((await manager.TryGetRealDeviceNameAsync("0000")).Item1);
            await Assert.ThrowsAsync<DeviceNoDeviceException>(() => manager.QueryIphoneBackupEncryptedAsync("0000"));
            await Assert.ThrowsAsync<DeviceNoDeviceException>(() => manager.TryPassConsentScreenAsync("0000"));
        }

        /// <summary>
        /// Seeded by n, so each length gives the same bytes every run. Different lengths give
        /// different bytes, which is why Random(33).Take(32) yields a second 32-byte key distinct
        /// from Random(32).
        /// </summary>
        static byte[] Random(int n) { var b = new byte[n]; new System.Random(n).NextBytes(b); return b; }
        /// <summary>
        /// Big-endian: 10 becomes 00 00 00 0A.
        /// </summary>
        static byte[] BE(int v) => new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };
        /// <summary>
        /// A 4-byte ASCII tag, a 4-byte big-endian length, then the value. Tlv("VERS", BE(4)) is 12
        /// bytes.
        /// </summary>
        static byte[] Tlv(string tag, byte[] value) => Encoding.ASCII.GetBytes(tag).Concat(BE(value.Length)).Concat(value).ToArray();
        /// <summary>
        /// AES key wrap adds 8 bytes, so a 32-byte key wraps to 40.
        /// </summary>
        static byte[] Wrap(byte[] kek, byte[] key) { var w = new AesWrapEngine(); w.Init(true, new KeyParameter(kek)); return w.Wrap(key, 0, key.Length); }
        /// <summary>
        /// Always 10 iterations and 32 bytes of output. ITER and DPIC in the keybag must stay 10 to
        /// match.
        /// </summary>
        static byte[] Pbkdf2(IDigest d, byte[] p, byte[] s) { var g = new Pkcs5S2ParametersGenerator(d); g.Init(p, s, 10); return ((KeyParameter)g.GenerateDerivedMacParameters(256)).GetKey(); }

        /// <summary>An encrypted iOS 14 backup holding sms.db, with the keybag layout iTunes writes since iOS 10.2.</summary>
        static DirectoryInfo CreateEncryptedBackup(string password, byte[] content)
        {
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
            byte[] salt = Random(20), dpsl = Random(21), classKey = Random(32), manifestKey = Random(33).Take(32).ToArray(), fileKey = Random(34).Take(32).ToArray();
            // SHA-256 with DPSL first, then SHA-1 with SALT over that result.
            var passcodeKey = Pbkdf2(new Sha1Digest(), Pbkdf2(new Sha256Digest(), Encoding.UTF8.GetBytes(password), dpsl), salt);
            // Entries up to DPSL describe the bag. The second UUID starts the entry for class 3,
            // whose key is wrapped with the passcode key.
            var keybag = new[] { Tlv("VERS", BE(4)), Tlv("TYPE", BE(1)), Tlv("UUID", Random(16)), Tlv("WRAP", BE(0)), Tlv("SALT", salt), Tlv("ITER", BE(10)),
                Tlv("DPIC", BE(10)), Tlv("DPSL", dpsl), Tlv("UUID", Random(17).Take(16).ToArray()), Tlv("CLAS", BE(3)), Tlv("WRAP", BE(2)),
                Tlv("KTYP", BE(0)), Tlv("WPKY", Wrap(passcodeKey, classKey)) }.SelectMany(b => b).ToArray();
            // Class 3 as a little-endian 32-bit value, placed before wrapped keys of that class.
            var classPrefix = new byte[] { 3, 0, 0, 0 };

            // A keyed-archive plist in which CF$UID values index into $objects. Size holds the
            // unpadded length.
            var record = "<plist version=\"1.0\"><dict><key>$objects</key><array><string>$null</string><dict><key>ProtectionClass</key><integer>3</integer>"
                + $"<key>Size</key><integer>{content.Length}</integer><key>EncryptionKey</key><dict><key>CF$UID</key><integer>2</integer></dict></dict>"
                + $"<dict><key>NS.data</key><data>{Convert.ToBase64String(classPrefix.Concat(Wrap(classKey, fileKey)).ToArray())}</data></dict></array>"
                + "<key>$top</key><dict><key>root</key><dict><key>CF$UID</key><integer>1</integer></dict></dict></dict></plist>";
            var db = Path.Combine(dir.FullName, "plain.db");
            ManifestDbTests.CreateManifestDb(db, ("HomeDomain", "Library/SMS/sms.db"));
            using (var c = new SQLiteConnection($"data source={db}"))
            using (var cmd = new SQLiteCommand("UPDATE Files SET file = @f", c))
            {
                c.Open();
                cmd.Parameters.AddWithValue("@f", Encoding.UTF8.GetBytes(record));
                cmd.ExecuteNonQuery();
            }
            // Releases the pooled connection so plain.db can be read and deleted.
            SQLiteConnection.ClearAllPools();
            File.WriteAllBytes(Path.Combine(dir.FullName, "Manifest.db"), AesHelper.AesEncryptCbc(File.ReadAllBytes(db), manifestKey));
            File.Delete(db);
            Directory.CreateDirectory(Path.Combine(dir.FullName, "3d"));
            // The file sits in the subfolder named after the first two characters of its name.
            File.WriteAllBytes(Path.Combine(dir.FullName, "3d", "3d0d7e5fb2ce288813306e4d4636395e047a3d28"), AesHelper.AesEncryptCbc(content, fileKey));

            using (var manifest = PlistNode.CreateDict(true))
            {
                manifest.Add("IsEncrypted", true);
                manifest.Add("BackupKeyBag", keybag);
                manifest.Add("ManifestKey", classPrefix.Concat(Wrap(classKey, manifestKey)).ToArray());
                var lockdown = PlistNode.CreateDict();
                lockdown.Add("ProductVersion", "14.2");
                manifest.Add("Lockdown", lockdown);
                File.WriteAllBytes(Path.Combine(dir.FullName, "Manifest.plist"), PlistNode.WriteToBinary(manifest));
            }
            return dir;
        }

        [Fact]
        public async Task EncryptedBackupIsValidatedAndDecrypted()
        {
            // A length that is not a multiple of 16, so the decryptor must cut the padding using
            // Size.
            var content = Encoding.UTF8.GetBytes("SQLite format 3 - not a multiple of 16");
            var backup = CreateEncryptedBackup("secret", content);
            var manager = new AppleDeviceManager();
            DirectoryInfo decrypted = null;
            try
            {
                Assert.True(await manager.QueryIphoneBackupEncryptedAsync(backup));
                Assert.False(await manager.ValidateItunesPasscodeAsync(backup, "wrong", CancellationToken.None));
                Assert.True(await manager.ValidateItunesPasscodeAsync(backup, "secret", CancellationToken.None));
                // Decrypting with a wrong password throws, whereas validating returns false.
                await Assert.ThrowsAsync<BackupClientException>(() => manager.DecryptIphoneBackupAsync(backup, "wrong", ScanType.Messages, "14.2", CancellationToken.None, false));

                decrypted = await manager.DecryptIphoneBackupAsync(backup, "secret", ScanType.Messages, null, CancellationToken.None, false);
                Assert.Equal(content, File.ReadAllBytes(Path.Combine(decrypted.FullName, "3d", "3d0d7e5fb2ce288813306e4d4636395e047a3d28")));
                Assert.Single(ZALNETRO.Apple.Common.Data.ManifestDBUtils.GetManifestDbFiles(Path.Combine(decrypted.FullName, "ManifestDecrypted.db")));
                // The decrypted copy no longer reports itself as encrypted.
                Assert.False(await manager.QueryIphoneBackupEncryptedAsync(decrypted));
            }
            finally
            {
                // Pooled connections to the decrypted Manifest database would keep its folder from
                // being deleted.
                SQLiteConnection.ClearAllPools();
                backup.Delete(true);
                decrypted?.Delete(true);
            }
        }

        [Fact]
        public async Task EncryptedBackupWithoutKeybagHasNoDecryptionKeys()
        {
            // IsEncrypted with no BackupKeyBag must throw NoDecryptionKeysException rather than
            // answer true or false.
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
            using (var manifest = PlistNode.CreateDict(true))
            {
                manifest.Add("IsEncrypted", true);
                File.WriteAllText(Path.Combine(dir.FullName, "Manifest.plist"), PlistNode.WriteToXml(manifest));
            }
            try { await Assert.ThrowsAsync<NoDecryptionKeysException>(() => new AppleDeviceManager().QueryIphoneBackupEncryptedAsync(dir)); }
            finally { dir.Delete(true); }
        }
    }
}
