/*
 * Stores and loads each scan's recovered data as one encrypted, serialized file per data category.
 * Each scan type maps to a fixed file name. Files sit either in the scan's folder under the user
 * folder given to Init, or in a directory or file passed in directly. Writes serialize, encrypt
 * and write text; reads reverse those steps. Init must run before any scan-based call, because the
 * scan folder is derived from _userFolder. Typed getters wrap the read and optionally filter by
 * item id. Failures inside the read and write helpers are printed to the console and become false
 * or an empty list instead of exceptions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ED.Shared.Data;
using RecoveryLibWrapper = ZALNETRO.Enums.RecoveryLibWrapper;
using ZALNETRO.RecoveryLib.Data;
using ZALNETRO.Utils;
using Ninject.Extensions.Logging;

namespace ZALNETRO.RecoveryLib
{
    public class RecoveryDataProvider : IRecoveryDataProvider
    {
        private readonly ILogger _logger;
        /// <summary>
        /// Null until Init runs, because the constructor does not set it. Scan folders are derived
        /// from it together with a scan id.
        /// </summary>
        private DirectoryInfo _userFolder;
        /// <summary>
        /// One file name per data category. GetFileNameForScanType and GetScanTypeByFileName
        /// translate between these names and scan types, so each name must stay unique and both
        /// switches must be changed together.
        /// </summary>
        private const string CallsFilename = "calls.dat";
        private const string ContactsFilename = "contacts.dat";
        private const string CalendarsFilename = "calendars.dat";
        private const string BrowserHistoryFilename = "browser.dat";
        private const string MesssageFilename = "messages.dat";
        private const string VideosFilename = "videos.dat";
        private const string PhotosFilename = "photos.dat";
        private const string WhatsAppFilename = "whatsapp.dat";
        private const string NotesFilename = "notes.dat";
        private const string KikFilename = "kik.dat";
        private const string ViberFilename = "viber.dat";

        /// <summary>
        /// Only the logger comes through the constructor. The user folder arrives later through
        /// Init.
        /// </summary>
        public RecoveryDataProvider(ILogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Can be called again to point later scan-based reads and writes at another folder. The
        /// module binds this class as a singleton, so the change affects every consumer.
        /// </summary>
        public void Init(DirectoryInfo userFolder)
        {
            _userFolder = userFolder;
        }

        /// <summary>
        /// Any scan type without a case, such as All, gets null. Path.Combine then throws
        /// ArgumentNullException inside the helpers' try blocks, so a write returns false and a
        /// read returns an empty list.
        /// </summary>
        public string GetFileNameForScanType(RecoveryLibWrapper.ScanType scanType)
        {
            switch (scanType)
            {
                case RecoveryLibWrapper.ScanType.CallHistory:
                    return CallsFilename;
                case RecoveryLibWrapper.ScanType.Contacts:
                    return ContactsFilename;
                case RecoveryLibWrapper.ScanType.Calendar:
                    return CalendarsFilename;
                case RecoveryLibWrapper.ScanType.InternetHistory:
                    return BrowserHistoryFilename;
                case RecoveryLibWrapper.ScanType.Messages:
                    return MesssageFilename;
                case RecoveryLibWrapper.ScanType.Video:
                    return VideosFilename;
                case RecoveryLibWrapper.ScanType.Photo:
                    return PhotosFilename;
                case RecoveryLibWrapper.ScanType.WhatsApp:
                    return WhatsAppFilename;
                case RecoveryLibWrapper.ScanType.Notes:
                    return NotesFilename;
                case RecoveryLibWrapper.ScanType.Kik:
                    return KikFilename;
                case RecoveryLibWrapper.ScanType.Viber:
                    return ViberFilename;
            }
            return null;
        }

        /// <summary>
        /// The inverse of GetFileNameForScanType. A string switch compares by exact, case-sensitive
        /// value and needs a bare file name. Any unknown name, including null, yields All. For
        /// example, "Calls.dat" or "scan/calls.dat" gives All, while "calls.dat" gives CallHistory.
        /// </summary>
        public RecoveryLibWrapper.ScanType GetScanTypeByFileName(string filename)
        {
            switch (filename)
            {
                case CallsFilename:
                    return RecoveryLibWrapper.ScanType.CallHistory;

                case ContactsFilename:
                    return RecoveryLibWrapper.ScanType.Contacts;

                case CalendarsFilename:
                    return RecoveryLibWrapper.ScanType.Calendar;

                case BrowserHistoryFilename:
                    return RecoveryLibWrapper.ScanType.InternetHistory;

                case MesssageFilename:
                    return RecoveryLibWrapper.ScanType.Messages;

                case VideosFilename:
                    return RecoveryLibWrapper.ScanType.Video;

                case PhotosFilename:
                    return RecoveryLibWrapper.ScanType.Photo;

                case WhatsAppFilename:
                    return RecoveryLibWrapper.ScanType.WhatsApp;

                case NotesFilename:
                    return RecoveryLibWrapper.ScanType.Notes;

                case KikFilename:
                    return RecoveryLibWrapper.ScanType.Kik;

                case ViberFilename:
                    return RecoveryLibWrapper.ScanType.Viber;

            }
            return RecoveryLibWrapper.ScanType.All;
        }

        public Task<bool> EncryptAndWriteSerializedFile<T>(ScanDescription scanDescription, RecoveryLibWrapper.ScanType scanType, List<T> items)
        {
            return Task.Run(() =>
         {
                var filename = GetFileNameForScanType(scanType);
            
                try
                {
                    var serializedItems = SerializationUtils.Serialize(items);
                    var serializedEncryptedItems = CryptorEngine.Encrypt(serializedItems, true);

                    File.WriteAllText(Path.Combine(FolderUtils.GetScanFolderForEnigmaRecovery(_userFolder, scanDescription.ScanId).FullName, filename), serializedEncryptedItems);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                    return false;
                }
                return true;
            });
        }

        /// <summary>
        /// Same steps as the scan-based overload, but the file goes straight into dir, so Init is
        /// not needed. File.WriteAllText does not create directories, so a missing dir makes the
        /// write fail and return false.
        /// </summary>
        public Task<bool> EncryptAndWriteSerializedFile<T>(DirectoryInfo dir,RecoveryLibWrapper.ScanType scanType, List<T> items)
        {
            return Task.Run(() => {
                var filename = GetFileNameForScanType(scanType);
                try
                {
                    var serializedItems = SerializationUtils.Serialize(items);
                    var serializedEncryptedItems = CryptorEngine.Encrypt(serializedItems, true);

                    File.WriteAllText(Path.Combine(dir.FullName, filename), serializedEncryptedItems);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                    return false;
                }
                return true;
            });
        }


        /// <summary>
        /// A missing file is not an error and yields an empty list. For example, a scan that never
        /// wrote notes.dat reads as no notes. Decryption or deserialization failures also leave the
        /// empty list in place, so a caller cannot tell a missing file from an unreadable one.
        /// </summary>
        public Task<List<T>> DecryptAndReadSerializedFile<T>(ScanDescription scanDescription, RecoveryLibWrapper.ScanType scanType)
        {
            return Task.Run(() =>
            {
                var items = new List<T>();
                var filename = GetFileNameForScanType(scanType);

                try
                {
                    var metadataFilePath = Path.Combine(FolderUtils.GetScanFolderForEnigmaRecovery(_userFolder, scanDescription.ScanId).FullName, filename);

                    if (!File.Exists(metadataFilePath))
                    {
                        return items;
                    }
                    var serializedEncryptedItemsFromDisk = File.ReadAllText(metadataFilePath);
                    var serializedItemsFromDisk = CryptorEngine.DecryptToByteArray(serializedEncryptedItemsFromDisk, true);
                    items = SerializationUtils.Deserialize<T>(serializedItemsFromDisk);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                }

                return items;
            });
        }

        /// <summary>
        /// Reads the given file path as is instead of deriving it from a scan id, so Init is not
        /// needed. A missing or unreadable file yields an empty list, as in the scan-based
        /// overload.
        /// </summary>
        public Task<List<T>> DecryptAndReadSerializedFile<T>(FileInfo file, RecoveryLibWrapper.ScanType scanType)
        {
            return Task.Run(() => {
                var items = new List<T>();
                try
                {

                    if (!File.Exists(file.FullName))
                    {
                        return items;
                    }
                    var serializedEncryptedItemsFromDisk = File.ReadAllText(file.FullName);
                    var serializedItemsFromDisk = CryptorEngine.DecryptToByteArray(serializedEncryptedItemsFromDisk, true);
                    items = SerializationUtils.Deserialize<T>(serializedItemsFromDisk);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                }

                return items;
            });
        }

        /// <summary>
        /// A null messageIds returns every stored message in stored order. Otherwise the result
        /// follows the order of messageIds, and ids with no stored message are skipped. For
        /// example, stored ids 1,2,3 and messageIds [3,9,1] give message 3 and then message 1. A
        /// repeated requested id returns that message again, and an empty id list gives an empty
        /// result.
        /// </summary>
        public async Task<List<Message>> GetMessagesAsync(ScanDescription scanDescription, IList<long> messageIds = null)
        {
            var messages = await DecryptAndReadSerializedFile<Message>(scanDescription, RecoveryLibWrapper.ScanType.Messages);
            if (messageIds == null)
            {
                return messages;
            }
            // The dictionary makes each requested-id lookup constant-time. ToDictionary throws
            // ArgumentException if two stored messages share an Id. This call sits outside the
            // read helper's try block, so the exception reaches the caller.
            var messageIdsDict = messages.ToDictionary(x=>x.Id,x=>x);
            var result = new List<Message>();
            foreach (var messageId in messageIds)
            {
                if (messageIdsDict.ContainsKey(messageId))
                {
                    result.Add(messageIdsDict[messageId]);
                }
            }

            return result;
        }

        /// <summary>
        /// The same id filtering as GetMessagesAsync over the WhatsApp file: requested order is
        /// kept, unknown ids are skipped, and duplicate stored ids throw from ToDictionary.
        /// </summary>
        public async Task<List<WhatsappMessage>> GetWhatsappMessagesAsync(ScanDescription scanDescription, IList<long> whatsappMessageIds = null)
        {
            var whatsappMessages = await DecryptAndReadSerializedFile<WhatsappMessage>(scanDescription, RecoveryLibWrapper.ScanType.WhatsApp);
            if (whatsappMessageIds == null)
            {
                return whatsappMessages;
            }
            var messageIdsDict = whatsappMessages.ToDictionary(x => x.Id, x => x);
            var result = new List<WhatsappMessage>();
            foreach (var messageId in whatsappMessageIds)
            {
                if (messageIdsDict.ContainsKey(messageId))
                {
                    result.Add(messageIdsDict[messageId]);
                }
            }

            return result;
        }

        /// <summary>
        /// The same id filtering as GetMessagesAsync over the Kik file: requested order is kept,
        /// and repeated requested ids return the message again.
        /// </summary>
        public async Task<List<KikMessage>> GetKikMessagesAsync(ScanDescription scanDescription, IList<long> kikMessageIds = null)
        {
            var kikMessages = await DecryptAndReadSerializedFile<KikMessage>(scanDescription, RecoveryLibWrapper.ScanType.Kik);
            if (kikMessageIds == null)
            {
                return kikMessages;
            }
            var messageIdsDict = kikMessages.ToDictionary(x => x.Id, x => x);
            var result = new List<KikMessage>();
            foreach (var messageId in kikMessageIds)
            {
                if (messageIdsDict.ContainsKey(messageId))
                {
                    result.Add(messageIdsDict[messageId]);
                }
            }

            return result;
        }

        /// <summary>
        /// The same id filtering as GetMessagesAsync over the Viber file. A null id list skips the
        /// dictionary entirely, so duplicate stored ids only matter when ids are given.
        /// </summary>
        public async Task<List<ViberMessage>> GetViberMessagesAsync(ScanDescription scanDescription, IList<long> viberMessageIds = null)
        {
            var viberMessages = await DecryptAndReadSerializedFile<ViberMessage>(scanDescription, RecoveryLibWrapper.ScanType.Viber);
            if (viberMessageIds == null)
            {
                return viberMessages;
            }
            var messageIdsDict = viberMessages.ToDictionary(x => x.Id, x => x);
            var result = new List<ViberMessage>();
            foreach (var messageId in viberMessageIds)
            {
                if (messageIdsDict.ContainsKey(messageId))
                {
                    result.Add(messageIdsDict[messageId]);
                }
            }

            return result;
        }

        /// <summary>
        /// As in the message getters, a null id list returns every contact. The result keeps the
        /// stored order, and each contact appears at most once.
        /// </summary>
        public async Task<List<Contact>> GetContactsAsync(ScanDescription scanDescription, IList<long> contactIds = null)
        {
            var contacts = await DecryptAndReadSerializedFile<Contact>(scanDescription, RecoveryLibWrapper.ScanType.Contacts);


            // Each stored contact is checked against the whole id list, so cost grows with
            // contacts times ids. An empty but non-null list returns no contacts.
            return contacts.Where(x => contactIds == null || contactIds.Any(s => s.Equals(x.Id))).ToList();
        }

        /// <summary>
        /// A null eventIds returns every item. The result keeps the stored order.
        /// </summary>
        public async Task<List<Event>> GetEventsAsync(ScanDescription scanDescription, IList<long> eventIds = null)
        {
            var events = await DecryptAndReadSerializedFile<Event>(scanDescription, RecoveryLibWrapper.ScanType.Calendar);

            // Unlike GetMessagesAsync, a repeated requested id does not repeat the event, and
            // stored events that share an Id are all kept.
            return events.Where(x => eventIds == null || eventIds.Any(s => s.Equals(x.Id))).ToList();
        }

        /// <summary>
        /// A null photoIds returns every item. The result keeps the stored order.
        /// </summary>
        public async Task<List<Photo>> GetPhotosAsync(ScanDescription scanDescription, IList<long> photoIds = null)
        {
            var photos = await DecryptAndReadSerializedFile<Photo>(scanDescription, RecoveryLibWrapper.ScanType.Photo);

            // The result follows the stored order, not the order of photoIds. For example, stored
            // 1,2,3 with photoIds [3,1] gives photos 1 then 3.
            return photos.Where(x => photoIds == null || photoIds.Any(s => s.Equals(x.Id))).ToList();
        }

        /// <summary>
        /// A null videoIds returns every item. The result keeps the stored order.
        /// </summary>
        public async Task<List<Video>> GetVideosAsync(ScanDescription scanDescription, IList<long> videoIds = null)
        {
            var videos = await DecryptAndReadSerializedFile<Video>(scanDescription, RecoveryLibWrapper.ScanType.Video);

            // The filter runs after the whole file has been decrypted and deserialized, so asking
            // for one video still loads them all.
            return videos.Where(x => videoIds == null || videoIds.Any(s => s.Equals(x.Id))).ToList();
        }

        /// <summary>
        /// A null callIds returns every item. The result keeps the stored order.
        /// </summary>
        public async Task<List<Call>> GetCallsAsync(ScanDescription scanDescription, IList<long> callIds = null)
        {
            var calls = await DecryptAndReadSerializedFile<Call>(scanDescription, RecoveryLibWrapper.ScanType.CallHistory);

            // An empty callIds list gives an empty result, while null gives every call.
            return calls.Where(x => callIds == null || callIds.Any(s => s.Equals(x.Id))).ToList();
        }

        /// <summary>
        /// A null noteIds returns every item. The result keeps the stored order.
        /// </summary>
        public async Task<List<Note>> GetNotesAsync(ScanDescription scanDescription, IList<long> noteIds = null)
        {
            var calls = await DecryptAndReadSerializedFile<Note>(scanDescription, RecoveryLibWrapper.ScanType.Notes);

            // Reads the notes file. Filtering matches the other Where-based getters.
            return calls.Where(x => noteIds == null || noteIds.Any(s => s.Equals(x.Id))).ToList();
        }

        /// <summary>
        /// A null historyEntryIds returns every item. The result keeps the stored order.
        /// </summary>
        public async Task<List<BrowserHistoryEntry>> GetInternetAsync(ScanDescription scanDescription, IList<long> historyEntryIds = null)
        {
            var calls = await DecryptAndReadSerializedFile<BrowserHistoryEntry>(scanDescription, RecoveryLibWrapper.ScanType.InternetHistory);

            // Reads the browser history file for the InternetHistory scan type and filters the
            // same way as the getters above.
            return calls.Where(x => historyEntryIds == null || historyEntryIds.Any(s => s.Equals(x.Id))).ToList();
        }

        /// <summary>
        /// Returns the folder given to Init. Before Init runs, _userFolder is null and this throws
        /// NullReferenceException.
        /// </summary>
        public string GetUserFolder()
        {
            return _userFolder.FullName;
        }
    }
}
