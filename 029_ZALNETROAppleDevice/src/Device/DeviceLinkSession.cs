using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using ZALNETRO.LibImobileDevice.Plist;
using BackupClient = ZALNETRO.LibImobileDevice.Backup.Client;

namespace ZALNETRO.AppleDevice.Device
{
    /// <summary>
    /// Serves the DeviceLink messages mobilebackup2 sends after a request (file upload and download,
    /// directory listing, moves, removals, free space) against a local backup folder, until the
    /// device reports the outcome.
    /// </summary>
    internal sealed class DeviceLinkSession
    {
        /// <summary>
        /// CodeErrorLocal tags a block that carries an error text in place of file data.
        /// </summary>
        private const byte CodeSuccess = 0x00, CodeErrorLocal = 0x06, CodeErrorRemote = 0x0b, CodeFileData = 0x0c;

        private readonly BackupClient _client;
        private readonly string _udid;
        private readonly string _root;
        private readonly CancellationToken _token;

        public DeviceLinkSession(BackupClient client, string udid, string root, CancellationToken token)
        {
            _client = client;
            _udid = udid;
            _root = root;
            _token = token;
        }

        public long FilesReceived { get; private set; }

        public Action<double> Progress { get; set; }

        /// <summary>The device's final error code (0 = success) and description.</summary>
        public int Run(out string description)
        {
            while (true)
            {
                // Cancellation is checked between messages and between upload blocks. A request
                // already being served runs to its end first.
                _token.ThrowIfCancellationRequested();
                using (var message = _client.ReceiveMessage(out var name) as PlistArray)
                {
                    // Non-array messages are skipped, and so are unknown names, with no reply.
                    if (message == null) continue;
                    switch (name)
                    {
                        case "DLMessageDownloadFiles":
                            // The progress value sits at index 3 in downloads, moves and removals,
                            // and at index 2 in uploads.
                            SetProgress(message, 3);
                            SendFiles((PlistArray)message[1]);
                            break;
                        case "DLMessageUploadFiles":
                            SetProgress(message, 2);
                            ReceiveFiles();
                            break;
                        case "DLMessageGetFreeDiskSpace":
                            // This reports the free space of the drive holding the root folder.
                            _client.SendStatusResponse(0, null, PlistNode.CreateValue((ulong)new DriveInfo(Path.GetPathRoot(Path.GetFullPath(_root))).AvailableFreeSpace, true));
                            break;
                        case "DLMessagePurgeDiskSpace":
                            // Purging is refused with -1.
                            Status(-1, "Operation not supported", true);
                            break;
                        case "DLContentsOfDirectory":
                            ListDirectory(Local(BackupCrypto.Str(message[1])));
                            break;
                        case "DLMessageCreateDirectory":
                            Do(() => Directory.CreateDirectory(Local(BackupCrypto.Str(message[1]))), false);
                            break;
                        case "DLMessageMoveFiles":
                        case "DLMessageMoveItems":
                            SetProgress(message, 3);
                            Do(() => { foreach (var move in (PlistDict)message[1]) Move(Local(move.Key), Local(BackupCrypto.Str(move.Value))); }, true);
                            break;
                        case "DLMessageRemoveFiles":
                        case "DLMessageRemoveItems":
                            SetProgress(message, 3);
                            Do(() => { foreach (var item in (PlistArray)message[1]) Remove(Local(BackupCrypto.Str(item))); }, true);
                            break;
                        case "DLMessageCopyItem":
                            Do(() => Copy(Local(BackupCrypto.Str(message[1])), Local(BackupCrypto.Str(message[2]))), true);
                            break;
                        case "DLMessageDisconnect":
                            description = "The device disconnected.";
                            return -1;
                        case "DLMessageProcessMessage":
                            var result = (PlistDict)message[1];
                            description = BackupCrypto.Str(result["ErrorDescription"]);
                            // A missing ErrorCode counts as success.
                            return result["ErrorCode"] is PlistValue code ? (int)code.UintValue : 0;
                    }
                }
            }
        }

        /// <summary>Device paths start with the UDID folder, which is the local root here.</summary>
        private string Local(string devicePath)
        {
            // With UDID "abc", "abc" maps to the root and "abc/Manifest.db" to root/Manifest.db.
            // Other paths are taken as relative to the root unchanged.
            var path = devicePath == _udid ? "" : devicePath.StartsWith(_udid + "/") ? devicePath.Substring(_udid.Length + 1) : devicePath;
            return Path.Combine(_root, path.Replace('/', Path.DirectorySeparatorChar));
        }

        private void SetProgress(PlistArray message, int index)
        {
            if (message.Count > index && message[index] is PlistValue v && v.NodeType == PlistNodeType.Real) Progress?.Invoke(v.RealValue);
        }

        /// <summary>Each file: device name, local name, then blocks of (length, code, data) until a non-data code.</summary>
        private void ReceiveFiles()
        {
            var buffer = new byte[65536];
            // The device-side name is read and dropped; a zero length there ends the upload.
            while (ReadName() != null)
            {
                var name = ReadName();
                if (name == null) break;
                var path = Local(name);
                var length = ReadUInt32();
                // A zero length means the file has no code and no data, which is taken as success.
                var code = length > 0 ? Read(1)[0] : CodeSuccess;
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                using (var file = File.Create(path))
                {
                    while (code == CodeFileData)
                    {
                        // The length counts the code byte, so length 5 means 4 data bytes.
                        for (var left = length - 1; left > 0;)
                        {
                            var read = (int)_client.ReceiveRaw(buffer, Math.Min(left, (uint)buffer.Length));
                            if (read <= 0) throw new IOException("The device closed the backup connection.");
                            file.Write(buffer, 0, read);
                            left -= (uint)read;
                        }
                        _token.ThrowIfCancellationRequested();
                        length = ReadUInt32();
                        // A zero length right after data ends the whole upload, not just this
                        // file.
                        if (length == 0) break;
                        code = Read(1)[0];
                    }
                }
                FilesReceived++;
                if (length == 0) break;
                // After the data comes a success or remote-error code with an optional message.
                if (length > 1) Read((int)length - 1);
            }
            // The device waits for this status before it sends its next message.
            Status(0, null, true);
        }

        private void SendFiles(PlistArray paths)
        {
            PlistDict errors = null;
            foreach (var path in paths.Select(BackupCrypto.Str).Where(p => p != null))
            {
                var name = Encoding.UTF8.GetBytes(path);
                // Each name goes out with a 4-byte big-endian length prefix.
                Send(BigEndian(name.Length));
                Send(name);
                var local = Local(path);
                if (!File.Exists(local))
                {
                    const string error = "No such file or directory";
                    errors = errors ?? PlistNode.CreateDict(true);
                    var entry = PlistNode.CreateDict();
                    entry.Add("DLFileErrorString", error);
                    // -6 is sent as its unsigned 64-bit pattern.
                    entry.Add("DLFileErrorCode", unchecked((ulong)-6L));
                    errors[path] = entry;
                    // Block adds one for the code byte, so "No such file or directory" goes out
                    // with length 26.
                    Send(Block(CodeErrorLocal, Encoding.UTF8.GetBytes(error), error.Length));
                    continue;
                }
                using (var file = File.OpenRead(local))
                {
                    var buffer = new byte[65536];
                    for (int read; (read = file.Read(buffer, 0, buffer.Length)) > 0;) Send(Block(CodeFileData, buffer, read));
                }
                Send(Block(CodeSuccess, new byte[0], 0));
            }
            // A zero length ends the list of files.
            Send(new byte[4]);
            if (errors == null)
            {
                Status(0, null, true);
                return;
            }
            // -13 tells the device that per-file errors follow in the dict.
            using (errors) _client.SendStatusResponse(-13, "Multi status", errors);
        }

        private void ListDirectory(string path)
        {
            using (var list = PlistNode.CreateDict(true))
            {
                if (Directory.Exists(path))
                {
                    foreach (var entry in new DirectoryInfo(path).EnumerateFileSystemInfos())
                    {
                        var item = PlistNode.CreateDict();
                        item.Add("DLFileType", entry is DirectoryInfo ? "DLFileTypeDirectory" : "DLFileTypeRegular");
                        // Directories report size 0.
                        item.Add("DLFileSize", (ulong)(entry is FileInfo file ? file.Length : 0));
                        item.Add("DLFileModificationDate", entry.LastWriteTimeUtc);
                        list.Add(entry.Name, item);
                    }
                }
                _client.SendStatusResponse(0, null, list);
            }
        }

        private static void Move(string from, string to)
        {
            // An existing target is deleted first, so a move replaces it.
            Remove(to);
            if (Directory.Exists(from)) Directory.Move(from, to);
            else File.Move(from, to);
        }

        private static void Remove(string path)
        {
            if (Directory.Exists(path)) Directory.Delete(path, true);
            else if (File.Exists(path)) File.Delete(path);
        }

        private static void Copy(string from, string to)
        {
            if (!Directory.Exists(from))
            {
                // Existing files are overwritten.
                File.Copy(from, to, true);
                return;
            }
            Directory.CreateDirectory(to);
            foreach (var entry in Directory.GetFileSystemEntries(from)) Copy(entry, Path.Combine(to, Path.GetFileName(entry)));
        }

        /// <summary>Runs a file operation and reports its outcome (-6: not found) to the device.</summary>
        private void Do(Action operation, bool withDict)
        {
            try
            {
                operation();
                Status(0, null, withDict);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                // Only IO and access errors become status replies; other exceptions end the
                // session.
                Status(e is FileNotFoundException || e is DirectoryNotFoundException ? -6 : -1, e.Message, withDict);
            }
        }

        private void Status(int code, string description, bool withDict)
        {
            using (var dict = withDict ? PlistNode.CreateDict(true) : null) _client.SendStatusResponse(code, description, dict);
        }

        private string ReadName()
        {
            var length = ReadUInt32();
            return length == 0 ? null : Encoding.UTF8.GetString(Read((int)length));
        }

        private uint ReadUInt32()
        {
            var b = Read(4);
            return (uint)(b[0] << 24 | b[1] << 16 | b[2] << 8 | b[3]);
        }

        private byte[] Read(int count)
        {
            var result = new byte[count];
            for (var done = 0; done < count;)
            {
                var chunk = new byte[count - done];
                // The loop continues after partial reads until count bytes have arrived.
                var read = (int)_client.ReceiveRaw(chunk, (uint)chunk.Length);
                if (read <= 0) throw new IOException("The device closed the backup connection.");
                Array.Copy(chunk, 0, result, done, read);
                done += read;
            }
            return result;
        }

        private void Send(byte[] data)
        {
            for (var sent = 0; sent < data.Length;)
            {
                // After a partial write only the unsent remainder goes out.
                var chunk = sent == 0 ? data : data.Skip(sent).ToArray();
                var count = (int)_client.SendRaw(chunk, (uint)chunk.Length);
                if (count <= 0) throw new IOException("The device closed the backup connection.");
                sent += count;
            }
        }

        private static byte[] BigEndian(int value) => new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };

        /// <summary>Length (code + data), code, data.</summary>
        private static byte[] Block(byte code, byte[] data, int count) =>
            BigEndian(count + 1).Concat(new[] { code }).Concat(data.Take(count)).ToArray();
    }
}
