using ED.Shared.Data;
using ZALNETRO.Enums;
using ZALNETRO.RecoveryLib.Data;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using RecoveryLibWrapper = ZALNETRO.Enums.RecoveryLibWrapper;

namespace ZALNETRO.RecoveryLib
{
    /// <summary>
    /// Reads and writes the recovered items of a scan, one serialized file per scan type.
    /// </summary>
    public interface IRecoveryDataProvider
    {
        void Init(DirectoryInfo userFolder);

        string GetUserFolder();

        #region Getters

        /// <summary>
        /// Get the actual messages.
        /// </summary>
        /// <param name="scanDescription">Scan description to get the messages from.</param>
        /// <param name="messageIds">Optional list of message Ids to get specific messages.</param>
        /// <returns>List of messages.</returns>
        Task<List<Message>> GetMessagesAsync(ScanDescription scanDescription,
                                             IList<long> messageIds);

        /// <summary>
        /// Get the actual whatsapp messages.
        /// </summary>
        /// <param name="scanDescription">Scan description to get the whatsapp messages from.</param>
        /// <param name="whatsappMessageIds">Optional list of whatsapp message Ids to get specific messages.</param>
        /// <returns>List of whatsapp messages.</returns>
        Task<List<WhatsappMessage>> GetWhatsappMessagesAsync(ScanDescription scanDescription,
                                                             IList<long> whatsappMessageIds = null);

        /// <summary>
        /// Get the actual kik messages.
        /// </summary>
        /// <param name="scanDescription">Scan description to get the kik messages from.</param>
        /// <param name="kikMessageIds">Optional list of kik message Ids to get specific messages.</param>
        /// <returns>List of kik messages.</returns>
        Task<List<KikMessage>> GetKikMessagesAsync(ScanDescription scanDescription,
                                                   IList<long> kikMessageIds = null);


        /// <summary>
        /// Get the actual viber messages.
        /// </summary>
        /// <param name="scanDescription">Scan description to get the viber messages from.</param>
        /// <param name="viberMessageIds">Optional list of viber message Ids to get specific messages.</param>
        /// <returns>List of viber messages.</returns>
        Task<List<ViberMessage>> GetViberMessagesAsync(ScanDescription scanDescription,
                                                       IList<long> viberMessageIds = null);

        /// <summary>
        /// Get the actual contacts.
        /// </summary>
        /// <param name="scanDescription">Scan description to get the contacts from.</param>
        /// <param name="contactIds">Optional list of contact Ids to get specific contacts.</param>
        /// <returns>List of contacts.</returns>
        Task<List<Contact>> GetContactsAsync(ScanDescription scanDescription, IList<long> contactIds = null);

        /// <summary>
        /// Get the actual calendar events.
        /// </summary>
        /// <param name="scanDescription">Scan description to get the calendar events from.</param>
        /// <param name="eventIds">Optional list of calendar event ids to get specific calendar events.</param>
        /// <returns>List of calendar events.</returns>
        Task<List<Event>> GetEventsAsync(ScanDescription scanDescription, IList<long> eventIds = null);

        /// <summary>
        /// Get the actual photo list.
        /// </summary>
        /// <param name="scanDescription">Scan description to get the photo list from.</param>
        /// <param name="photoIds">Optional list of photo ids to get specific photos.</param>
        /// <returns>List of photos.</returns>
        Task<List<Photo>> GetPhotosAsync(ScanDescription scanDescription, IList<long> photoIds = null);

        /// <summary>
        /// Get the actual video list.
        /// </summary>
        /// <param name="scanDescription">Scan description to get the video list from.</param>
        /// <param name="videoIds">Optional list of video ids to get specific videos.</param>
        /// <returns>List of videos.</returns>
        Task<List<Video>> GetVideosAsync(ScanDescription scanDescription, IList<long> videoIds = null);

        /// <summary>
        /// Get the actual calls.
        /// </summary>
        /// <param name="scanDescription">Scan description to get the call list from.</param>
        /// <param name="callIds">Optional list of call ids to get specific calls.</param>
        /// <returns>List of calls.</returns>
        Task<List<Call>> GetCallsAsync(ScanDescription scanDescription, IList<long> callIds = null);

        /// <summary>
        /// Get the actual notes.
        /// </summary>
        /// <param name="scanDescription">Scan description to get the note list from.</param>
        /// <param name="noteIds">Optional list of note ids to get specific notes.</param>
        /// <returns>List of notes.</returns>
        Task<List<Note>> GetNotesAsync(ScanDescription scanDescription, IList<long> noteIds = null);

        /// <summary>
        /// Get the actual recovery history.
        /// </summary>
        /// <param name="scanDescription">Scan description to get the History list from.</param>
        /// <param name="historyEntryIds">Optional list of history entry ids to get specific entries.</param>
        /// <returns>List of browser history entries.</returns>
        Task<List<BrowserHistoryEntry>> GetInternetAsync(ScanDescription scanDescription, IList<long> historyEntryIds = null);

        #endregion

        #region Writers

        /// <summary>
        /// Encrypt the passed object (via ZipAndEncrypt) and save it in the corresponding serialized file.
        /// </summary>
        /// <param name="scanDescription">Scan description where the encrypted file will be saved to.</param>
        /// <param name="scanType">Type of the reacvery where the encrypted file is based on.</param>
        /// <param name="items">Items to serialize and encrypt.</param>
        Task<bool> EncryptAndWriteSerializedFile<T>(ScanDescription scanDescription, RecoveryLibWrapper.ScanType scanType, List<T> items);

        /// <summary>
        /// Encrypt the passed object (via ZipAndEncrypt) and save it in the corresponding serialized files.
        /// </summary>
        /// <param name="dir">Directory where the encrypted file will be saved to.</param>
        /// <param name="scanType">Type of the recovery where the encrypted file is based on.</param>
        /// <param name="items">Items to serialize and encrypt.</param>
        Task<bool> EncryptAndWriteSerializedFile<T>(DirectoryInfo dir, RecoveryLibWrapper.ScanType scanType, List<T> items);

        /// <summary>
        /// Decrypt the corresponding serialized file and unzip it (via DecryptAndUnzip).
        /// </summary>
        /// <param name="scanDescription">Scan description to retrieve the serialized file from.</param>
        /// <param name="scanType">Type of the recovery the serialized files is based on.</param>
        Task<List<T>> DecryptAndReadSerializedFile<T>(ScanDescription scanDescription, RecoveryLibWrapper.ScanType scanType);

        /// <summary>
        /// Decrypt the corresponding serialized file and unzip it (via DecryptAndUnzip).
        /// </summary>
        /// <param name="file">Serialized file to read.</param>
        /// <param name="scanType">Type of the recovery the serialized files is based on.</param>
        Task<List<T>> DecryptAndReadSerializedFile<T>(FileInfo file, RecoveryLibWrapper.ScanType scanType);

        #endregion

        /// <summary>
        /// Maps a scan type to its serialized file name; GetScanTypeByFileName is the reverse
        /// lookup.
        /// </summary>
        string GetFileNameForScanType(RecoveryLibWrapper.ScanType scanType);

        RecoveryLibWrapper.ScanType GetScanTypeByFileName(string filename);
    }
}
