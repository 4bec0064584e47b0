using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;
using ZALNETRO.Apple.Common.Data;
using ZALNETRO.Apple.Common.Exceptions;
using ZALNETRO.Apple.Common.Utils;
using ZALNETRO.Apple.Crypto.Utils.Crypto;
using ZALNETRO.Enums.RecoveryLibWrapper;
using ZALNETRO.LibImobileDevice.Plist;

namespace ZALNETRO.AppleDevice.Device
{
    /// <summary>
    /// iTunes backup encryption: Manifest.plist holds the keybag, whose class keys are wrapped by a
    /// key derived from the backup password; each file's own key, wrapped by its class key, is kept
    /// in its Manifest.db record. All AES is CBC with a zero IV.
    /// </summary>
    internal static class BackupCrypto
    {
        internal static PlistDict ReadPlist(string path) => (PlistDict)PlistNode.Parse(File.ReadAllBytes(path));

        internal static string Str(PlistNode node) => node is PlistValue v && v.NodeType == PlistNodeType.String ? v.StringValue : null;

        private static PlistDict ReadManifest(DirectoryInfo backup) => ReadPlist(Path.Combine(backup.FullName, "Manifest.plist"));

        private static byte[] Keybag(PlistDict manifest) => (manifest["BackupKeyBag"] as PlistValue)?.DataValue ?? throw new NoDecryptionKeysException();

        /// <summary>False without Manifest.plist; an encrypted backup without keybag throws NoDecryptionKeysException.</summary>
        internal static bool IsEncrypted(DirectoryInfo backup)
        {
            if (!File.Exists(Path.Combine(backup.FullName, "Manifest.plist"))) return false;
            using (var manifest = ReadManifest(backup))
            {
                var encrypted = manifest["IsEncrypted"] is PlistValue v && v.NodeType == PlistNodeType.Boolean && v.BoolValue;
                if (encrypted) Keybag(manifest);
                return encrypted;
            }
        }

        internal static bool ValidatePassword(DirectoryInfo backup, string password)
        {
            using (var manifest = ReadManifest(backup))
                return UnlockKeybag(Keybag(manifest), password) != null;
        }

        /// <summary>
        /// Writes ManifestDecrypted.db and the decrypted files (at their usual places) into a new
        /// folder, with Info.plist, Status.plist and a Manifest.plist that no longer says encrypted.
        /// </summary>
        internal static DirectoryInfo Decrypt(DirectoryInfo backup, string password, ScanType scanType, string osVersion, CancellationToken token, bool allFiles, Action<double> progress)
        {
            Dictionary<int, byte[]> keys;
            byte[] manifestKey;
            var output = new DirectoryInfo(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("D")));
            using (var manifest = ReadManifest(backup))
            {
                keys = UnlockKeybag(Keybag(manifest), password) ?? throw new BackupClientException("Wrong backup password.");
                var wrapped = (manifest["ManifestKey"] as PlistValue)?.DataValue ?? throw new NoDecryptionKeysException();
                manifestKey = UnwrapKey(keys, wrapped[0] | wrapped[1] << 8 | wrapped[2] << 16 | wrapped[3] << 24, wrapped)
                              ?? throw new BackupClientException("Cannot unwrap the Manifest.db key.");
                osVersion = osVersion ?? Str((manifest["Lockdown"] as PlistDict)?["ProductVersion"]);
                manifest["IsEncrypted"] = PlistNode.CreateValue(false, true);
                output.Create();
                File.WriteAllBytes(Path.Combine(output.FullName, "Manifest.plist"), PlistNode.WriteToBinary(manifest));
            }
            foreach (var name in new[] { "Info.plist", "Status.plist" })
                if (File.Exists(Path.Combine(backup.FullName, name))) File.Copy(Path.Combine(backup.FullName, name), Path.Combine(output.FullName, name));

            var db = Path.Combine(output.FullName, "ManifestDecrypted.db");
            File.WriteAllBytes(db, AESCBC.Decrypt(manifestKey, new byte[16], File.ReadAllBytes(Path.Combine(backup.FullName, "Manifest.db"))));
            var files = (allFiles ? ManifestDBUtils.GetManifestDbFiles(db) : ManifestDBUtils.GetHashFilesForScanType(db, scanType & ScanType.All, osVersion))
                .GroupBy(f => f.FileID).Select(g => g.First()).ToList();
            var major = int.Parse(osVersion.Split('.')[0]);
            for (var i = 0; i < files.Count; i++)
            {
                token.ThrowIfCancellationRequested();
                var file = files[i];
                var source = Path.Combine(backup.FullName, major.ResolveIOSBackupFolderStructure(file.FileID));
                if (file.Flags == 1 && File.Exists(source) && ReadFileRecord(file)
                    && (file.EncryptionKeyUnwrapped = UnwrapKey(keys, file.ProtectionClass, file.EncryptionKeyWrapped)) != null)
                {
                    var data = AesHelper.AesDecryptCbc(File.ReadAllBytes(source), file.EncryptionKeyUnwrapped);
                    var target = Path.Combine(output.FullName, major.ResolveIOSBackupFolderStructure(file.FileID));
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    using (var stream = File.Create(target)) stream.Write(data, 0, Math.Min(file.Size, data.Length));
                }
                progress(100.0 * (i + 1) / files.Count);
            }
            return output;
        }

        /// <summary>The class keys by protection class, or null for a wrong password.</summary>
        private static Dictionary<int, byte[]> UnlockKeybag(byte[] keybag, string password)
        {
            // Tag, big-endian length, value. The keybag's own UUID comes first; each later UUID
            // starts a class key (CLAS, WRAP, KTYP, WPKY).
            var attributes = new Dictionary<string, byte[]>();
            var classKeys = new List<Dictionary<string, byte[]>>();
            for (var i = 0; i + 8 <= keybag.Length;)
            {
                var tag = Encoding.ASCII.GetString(keybag, i, 4);
                var value = new byte[BigEndian(keybag, i + 4)];
                Array.Copy(keybag, i + 8, value, 0, value.Length);
                i += 8 + value.Length;
                if (tag == "UUID" && attributes.ContainsKey("UUID")) classKeys.Add(new Dictionary<string, byte[]>());
                (classKeys.Count > 0 ? classKeys[classKeys.Count - 1] : attributes)[tag] = value;
            }

            var pass = Encoding.UTF8.GetBytes(password);
            // Since iOS 10.2 the password first goes through PBKDF2-SHA256 (DPSL, DPIC).
            if (attributes.TryGetValue("DPSL", out var dpsl)) pass = Pbkdf2(new Sha256Digest(), pass, dpsl, BigEndian(attributes["DPIC"], 0));
            var passcodeKey = Pbkdf2(new Sha1Digest(), pass, attributes["SALT"], BigEndian(attributes["ITER"], 0));

            var keys = new Dictionary<int, byte[]>();
            foreach (var classKey in classKeys)
            {
                var key = classKey["WPKY"];
                // WRAP bit 2: wrapped by the passcode key; a failed unwrap means a wrong password.
                if ((BigEndian(classKey["WRAP"], 0) & 2) != 0 && (key = AesHelper.AesUnwrap(passcodeKey, key)) == null) return null;
                keys[BigEndian(classKey["CLAS"], 0)] = key;
            }
            return keys;
        }

        /// <summary>A wrapped key after its 4-byte class prefix, unwrapped with that class's key.</summary>
        private static byte[] UnwrapKey(Dictionary<int, byte[]> keys, int protectionClass, byte[] wrapped) =>
            keys.TryGetValue(protectionClass, out var classKey) ? AesHelper.AesUnwrap(classKey, wrapped.Skip(4).ToArray()) : null;

        /// <summary>Protection class, size and wrapped key from the record's NSKeyedArchiver blob.</summary>
        private static bool ReadFileRecord(ManifestDbData file)
        {
            using (var archive = (PlistDict)PlistNode.Parse(file.File))
            {
                var objects = (PlistArray)archive["$objects"];
                var record = (PlistDict)objects[Uid(((PlistDict)archive["$top"])["root"])];
                file.ProtectionClass = (int)((PlistValue)record["ProtectionClass"]).UintValue;
                file.Size = (int)((PlistValue)record["Size"]).UintValue;
                if (!record.TryGetValue("EncryptionKey", out var keyRef)) return false;
                file.EncryptionKeyWrapped = ((PlistValue)((PlistDict)objects[Uid(keyRef)])["NS.data"]).DataValue;
                return true;
            }
        }

        // An archive refers to its objects by UID; in XML form a UID is written as a CF$UID dictionary.
        private static int Uid(PlistNode node) => (int)(node is PlistDict d ? ((PlistValue)d["CF$UID"]).UintValue : ((PlistValue)node).UIDValue);

        private static byte[] Pbkdf2(IDigest digest, byte[] password, byte[] salt, int iterations)
        {
            var generator = new Pkcs5S2ParametersGenerator(digest);
            generator.Init(password, salt, iterations);
            return ((KeyParameter)generator.GenerateDerivedMacParameters(256)).GetKey();
        }

        private static int BigEndian(byte[] b, int offset) => b[offset] << 24 | b[offset + 1] << 16 | b[offset + 2] << 8 | b[offset + 3];
    }
}
