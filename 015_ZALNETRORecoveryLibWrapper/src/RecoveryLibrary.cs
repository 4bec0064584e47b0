/*
 * Runs a scan of an iOS backup in two phases: it reads the live rows of the app databases in the
 * backup, then asks a native recovery library for deleted rows. GetAllData first initialises the
 * native library through Wrapper on a SerialThread. A BackgroundWorker then reads contacts on one
 * thread and starts one thread per other selected type; each thread runs queries from
 * GetQueryForScanType through GetDataFromQuery and the Get…InDb readers, and raises
 * RecoveryLibraryItemsFound. After that, each type except Photo and Video calls Recover and
 * GetData in turn, and the result goes through ParseRecoveredData and DoFiltering. The _cancelScan
 * and _paused flags, set by CancelScan, StopScan, PauseScan and ResumeScan, are polled at every
 * step. When the worker ends, RunWorkerCompleted writes out the collected lists and raises the
 * final status.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using ZALNETRO.AppleDevice.Applications;
using ZALNETRO.Apple.Common.Data;
using ZALNETRO.Apple.Common.Utils;
using ZALNETRO.Enums;
using ZALNETRO.Enums.RecoveryLibWrapper;
using ZALNETRO.RecoveryLib.Data;
using ZALNETRO.RecoveryLib.Data.Helpers;
using ZALNETRO.RecoveryLib.EventArgs;
using ZALNETRO.RecoveryLibWrapper.Interop;
using ZALNETRO.RecoveryLibWrapper.Responses;
using ZALNETRO.RecoveryLibWrapper.Utils;
using ZALNETRO.Utils;
using ZALNETRO.Utils.HEIC;
using Ninject.Extensions.Logging;
using ED.Shared.Data;
using Exception = System.Exception;

namespace ZALNETRO.RecoveryLibWrapper
{
    #region class declaration

    public partial class RecoveryLibrary : Recovery.IRecoveryLibrary, Retrieval.IRetrievalLibrary
    {
        #region events

        /// <summary>
        /// Raised with Completed and 100 once a type's recovery step is done, or straight away for
        /// a type that has no retrieved entry; RunWorkerCompleted raises it again with Finished or
        /// Canceled for the whole scan.
        /// </summary>
        public event EventHandler<ScanStatusChangedEventArgs> RecoveryLibraryScanStatusChanged;
        /// <summary>
        /// Raised while the scan is running; the boolean in the args is false for rows read from
        /// the live databases and true for deleted rows recovered by the native library.
        /// </summary>
        public event EventHandler<ItemsExtractedEventArgs> RecoveryLibraryItemsFound;
        /// <summary>
        /// Raised from the parallel HEIC step with a deep clone of a message whose attachment
        /// thumbnail has been replaced by the converted JPEG thumbnail.
        /// </summary>
        public event EventHandler<Message> RecoveryLibraryAttachmentUpdated;
        /// <summary>
        /// Raised in RunWorkerCompleted once for each entry of the collected list so the caller can
        /// save the final items, both read and recovered. It is also raised after a stop, but not
        /// after a plain cancel.
        /// </summary>
        public event EventHandler<ItemsExtractedEventArgs> WriteDataTypeItems;
        /// <summary>
        /// Raised with null args when InitLibrary sets its failure flag or when building the
        /// parameters throws; GetAllData then returns without starting the worker.
        /// </summary>
        public event EventHandler RecoveryWrapperFailedToInit;
        /// <summary>
        /// Raised by GetQueryForScanType when the native query lookup throws; the caller gets a
        /// null query string.
        /// </summary>
        public event EventHandler<RecoveryWrapperRunFailedEventArgs> RecoveryWrapperGetQueryFailed;
        /// <summary>
        /// Raised after Recover has set _processRecoverFailed; the scan is then cancelled and the
        /// native library stopped.
        /// </summary>
        public event EventHandler<RecoveryWrapperRunFailedEventArgs> RecoveryWrapperRecoverFailed;
        /// <summary>
        /// Raised after GetData has set _processGetDataFailed; the scan is then cancelled just like
        /// a Recover failure.
        /// </summary>
        public event EventHandler<RecoveryWrapperRunFailedEventArgs> RecoveryWrapperGetDataFailed;
        /// <summary>
        /// Raised when ParseRecoveredData throws; the scan goes on for that type with an empty
        /// recovered list.
        /// </summary>
        public event EventHandler<RecoveryWrapperRunFailedEventArgs> RecoveryParsingDataFailed;
        /// <summary>
        /// Raised last in RunWorkerCompleted, in both the cancelled and the finished branch.
        /// </summary>
        public event EventHandler RecoveryWrapperRunWorkerCompleted;
        /// <summary>
        /// Raised by GetDataFromQuery on an SQLite Corrupt result code, and by the per-type threads
        /// when the header check fails for a database that holds neither photos nor videos.
        /// </summary>
        public event EventHandler<DatabaseUnreadableEventArgs> DataBaseIsCorruptedOrNotReadable;

        private readonly ILogger _logger;
        private readonly IAppleApplicationUtils _appleApplicationUtils;
        /// <summary>
        /// Passed as the last RecoveryParameters argument when the native library is initialised.
        /// </summary>
        private long _insertionRowCount = 10;
        private Guid? _scanId;
        /// <summary>
        /// Set by PauseScan and by every cancel path, and cleared by ResumeScan and
        /// RunWorkerCompleted. While it is true, the worker and the per-type threads sleep in 500
        /// ms steps before they publish results.
        /// </summary>
        private bool _paused;
        /// <summary>
        /// Index into _scanTypes that CurrentType reads; it is only used in cancel log messages.
        /// </summary>
        private int _current;
        private DeviceOS _deviceOs;
        private ScanType[] _scanTypes;
        /// <summary>
        /// Reset at the start of GetAllData. CancelScan and native failures set it, and every
        /// reader loop checks it between rows so it can return what it has read so far.
        /// </summary>
        private bool _cancelScan;
        /// <summary>
        /// Tells a stop apart from a plain cancel: when it is set, RunWorkerCompleted still raises
        /// WriteDataTypeItems for everything collected before the cancel.
        /// </summary>
        private bool _stopScan;
        /// <summary>
        /// Copied from GetAllData; it sends Notes to the iCloud parser and is reported in
        /// DatabaseUnreadableEventArgs.
        /// </summary>
        private BackupSource _backupSource;
        /// <summary>
        /// Set by InitLibrary's catch block, reset at the start of GetAllData, and read right after
        /// the init call.
        /// </summary>
        private bool _processInitFailed;
        /// <summary>
        /// Set by Recover's catch block; once it is set the recovery loop raises
        /// RecoveryWrapperRecoverFailed and cancels the scan.
        /// </summary>
        private bool _processRecoverFailed;
        /// <summary>
        /// Set by GetData's catch block and handled just like _processRecoverFailed.
        /// </summary>
        private bool _processGetDataFailed;
        /// <summary>
        /// Created fresh for each GetAllData call. It makes sure that only one thread at a time
        /// runs the Photo or Video header check or the media query.
        /// </summary>
        private object _lockObject;

        /// <summary>
        /// Yields null when _scanTypes is null or _current is past its end, so the log messages
        /// print an empty type in that case.
        /// </summary>
        private ScanType? CurrentType => _scanTypes?.Length > _current ? _scanTypes?.ElementAt(_current) : null;

        #endregion events

        #region constructor

        /// <summary>
        /// Keeps the logger used by every method. The application utilities are only used to read
        /// the installed Viber version.
        /// </summary>
        public RecoveryLibrary(ILogger logger, IAppleApplicationUtils appleApplicationUtils)
        {
            _logger = logger;
            _appleApplicationUtils = appleApplicationUtils;
        }

        #endregion

        #region private method

        private void LogScanType(ScanType scanType)
        {
            _logger.Info(scanType.ToString());
        }

        #endregion

        #region public methods

        /// <summary>
        /// The flag is only set after Wrapper.Pause returns; if the native call throws, the error
        /// is logged and _paused keeps its old value.
        /// </summary>
        public void PauseScan()
        {
            try
            {
                Wrapper.Pause(_deviceOs);
                _paused = true;
            }
            catch (Exception e)
            {
                _logger.ErrorException($"Failed to pause scan {_scanId}.", e);
            }
        }

        /// <summary>
        /// Clears _paused only after Wrapper.Resume returns, which lets the waiting worker loops
        /// carry on.
        /// </summary>
        public void ResumeScan()
        {
            try
            {
                Wrapper.Resume(_deviceOs);
                _paused = false;
            }
            catch (Exception e)
            {
                _logger.ErrorException($"Failed to pause scan {_scanId}.", e);
            }
        }

        /// <summary>
        /// Sets _stopScan before cancelling, so that when the worker completes it sees both flags
        /// and saves the partial results.
        /// </summary>
        public void StopScan()
        {
            _stopScan = true;
            CancelScan();
        }

        /// <summary>
        /// Has no try/catch, so an exception from Wrapper.Resume or Wrapper.Stop reaches the caller
        /// and leaves _cancelScan unset.
        /// </summary>
        public void CancelScan()
        {
            _logger.Info($"Scan {_scanId} requested to cancel.");
            // A paused native library is resumed first so that the Stop call that follows acts on
            // a running scan.
            if (_paused)
                Wrapper.Resume(_deviceOs);

            Wrapper.Stop(_deviceOs);
            // The flag is raised after Stop; the managed loops notice it at their next check.
            _cancelScan = true;
        }

        /// <summary>
        /// Reads the photo or video rows of the media database and turns each row into a Photo or
        /// Video item that carries a descriptor of the file inside the backup. Ids start at 0 and
        /// only go up for rows that became items. For example, rows A (resolved), B (no descriptor)
        /// and C (resolved) get ids 0 and 1.
        /// </summary>
        private List<BasicData> GetMediasInFileTable(SQLiteConnection dbConnection,
            string query,
            DirectoryInfo backupDir,
            DirectoryInfo outputDir,
            string iOSVersion,
            ScanType scanType,
            List<ManifestDbData> manifestData)
        {
            var lstMedias = new List<BasicData>();
            long id = 0;
            // The query text must end where an extra AND condition is valid; Photo keeps ZKIND 0
            // and Video keeps ZKIND 1, and other types run the query unchanged.
            if (scanType == ScanType.Photo)
                query += " AND zgenericasset.ZKIND = 0";
            else if (scanType == ScanType.Video)
                query += " AND zgenericasset.ZKIND = 1";
            // The connection belongs to GetDataFromQuery; only the command and the reader are
            // disposed here.
            using (var command = new SQLiteCommand(dbConnection))
            {
                command.CommandText = query;
                command.Prepare();
                using (var dataReader = command.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        // On cancel the items built so far are returned, not an empty list.
                        if (_cancelScan) return lstMedias;
                        try
                        {
                            var curId = id;
                            var filename = dataReader["ZFILENAME"].ToString();
                            var direcotry = dataReader["ZDIRECTORY"].ToString();
                            // The date stays in the raw string form the database gives; no parsing
                            // happens here.
                            var creationDate = dataReader["ZDATECREATED"] != DBNull.Value
                                ? dataReader["ZDATECREATED"].ToString()
                                : null;
                            // long.Parse throws on a non-numeric size; the catch below logs it and
                            // drops the row without using up an id.
                            var fileSize = dataReader["ZFILESIZE"] != DBNull.Value
                                ? long.Parse(dataReader["ZFILESIZE"].ToString())
                                : 0;
                            var trashedState =  0;

                            // Not every schema has this column. Only the value 1 marks the item as
                            // trashed; a missing column, null or any other number gives false.
                            if (dataReader.HasColumn("ZTRASHEDSTATE"))
                                trashedState = dataReader["ZTRASHEDSTATE"] != DBNull.Value
                                    ? int.Parse(dataReader["ZTRASHEDSTATE"].ToString())
                                    : 0;


                            // The file is only located in the backup here; the scan copies it later
                            // from MediaDescription.
                            string outputfilepath = null, thumbnailfilepath = null;
                            // Finds the file for this filename and directory through the
                            // Manifest.db entries and the iOS version; a null result means the
                            // file is not in the backup.
                            var descriptor = DCIMHelper.ResolveSHA1AttachmentFile(backupDir.FullName, scanType,
                                manifestData, iOSVersion, filename, direcotry);
                            if (descriptor == null)
                            {
                                _logger.Warn($"Photo or Video with filename {filename} and path {direcotry} has not been processed");
                                continue;
                            }

                            // Every type other than Video, including a Photo call, ends up in the
                            // Photo branch.
                            if (scanType == ScanType.Video)
                            {
                                var video = new Video(curId, trashedState == 1, filename, creationDate, false,
                                    outputfilepath, null, fileSize, thumbnailfilepath, ContentType.Videos) { MediaDescription = descriptor };
                                lstMedias.Add(video);
                            }
                            else
                            {
                                var photo = new Photo(curId, trashedState == 1, filename, creationDate, false,
                                    outputfilepath, null, fileSize, thumbnailfilepath, ContentType.Images) { MediaDescription = descriptor };
                                lstMedias.Add(photo);
                            }
                            id++;
                        }
                        catch (Exception e)
                        {
                            // A failing row is logged at warning level and skipped, and the loop
                            // moves on to the next one.
                            _logger.Warn(e.Message);
                        }
                    }

                    return lstMedias;
                }
            }
        }

        /// <summary>
        /// Reads call rows and names each call from the contacts already read. contactsData must
        /// only hold Contact items, or the Cast throws before any row is read. Ids run from 0 over
        /// the rows that did not throw.
        /// </summary>
        private List<BasicData> GetCallsInDb(SQLiteConnection dbConnection,
            string query, List<BasicData> contactsData)
        {
            var lstCalls = new List<BasicData>();
            long id = 0;
            // Copies the contacts once so that each lookup below uses this one list.
            var lstContacts = contactsData.ToList().Cast<Contact>().ToList();
            using (var command = new SQLiteCommand(dbConnection))
            {
                command.CommandText = query;
                command.Prepare();
                using (var dataReader = command.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        // On cancel the calls gathered so far are returned.
                        if (_cancelScan) return lstCalls;
                        try
                        {
                            var curId = id;
                            // The address column can come back as a byte array or as text, so it
                            // is kept as an object until its type is checked.
                            var address = dataReader["address"];
                            var date = dataReader["callDate"] != DBNull.Value
                                ? dataReader["callDate"].ToString()
                                : null;
                            var duration = dataReader["duration"] != DBNull.Value
                                ? long.Parse(dataReader["duration"].ToString())
                                : 0;
                            // ?. only guards against a null reference; a DBNull value becomes an
                            // empty string, not null.
                            var type = dataReader["callType"]?.ToString();
                            string phone = null;
                            // A blob address is decoded as UTF-8. Any other value goes through
                            // ToString, so a DBNull gives an empty string, which matches no
                            // contact.
                            if (dataReader["address"].GetType() == typeof(byte[]))
                            {
                                phone = Encoding.UTF8.GetString((byte[])address);
                            }
                            else
                            {
                                phone = dataReader["address"].ToString();
                            }
                            // Spaces are taken out before the lookup, so "06 12 34 56 78" is
                            // compared as "0612345678".
                            phone = phone.Replace(" ", "");

                            // Item1 is the contact name, Item2 the email (or the matched address),
                            // and Item3 the profile image path; all three are null when nothing
                            // matches.
                            var tuple = GetContactInformation(phone, lstContacts);
                            // The name is chosen in the order contact name, then email, then null;
                            // the profile image is copied in every branch where one was found.
                            if (!string.IsNullOrEmpty(tuple.Item1))
                            {
                                var call = new Call(curId, 0, phone, date, duration, type,tuple.Item1);
                                lstCalls.Add(call);
                                if (tuple.Item3 != null)
                                    call.ProfileImage = tuple.Item3;
                            }
                            else if (!string.IsNullOrEmpty(tuple.Item2))
                            {
                                var call = new Call(curId, 0, phone, date, duration, type, tuple.Item2);
                                lstCalls.Add(call);
                                if (tuple.Item3 != null)
                                    call.ProfileImage = tuple.Item3;
                            }
                            else
                            {
                                // An unmatched call is still kept, with no name.
                                var call = new Call(curId, 0, phone, date, duration, type, null);
                                lstCalls.Add(call);
                                if (tuple.Item3 != null)
                                    call.ProfileImage = tuple.Item3;
                            }

                            // The id only goes up after a row was added, so rows that throw leave
                            // no gaps.
                            id++;
                        }
                        catch (Exception e)
                        {
                            _logger.Warn(e.Message);
                        }
                    }

                    return lstCalls;
                }
            }
        }

        /// <summary>
        /// Gives each contact the first picture from the picture database that the helper saves
        /// successfully. The query is a format string with {0} standing for the contact id, so any
        /// literal brace in it must be doubled. Any error is logged and does not reach the caller.
        /// </summary>
        private void UpdateContactWithPictureFromDb(string dbPath, DirectoryInfo backupDir, DirectoryInfo outputDir,
            List<BasicData> lstContacts, string query)
        {
            try
            {
                // Opens its own connection to dbPath instead of using one from GetDataFromQuery.
                var dbConnection =
                    new SQLiteConnection(@"data source=" + dbPath + "; Version = 3;");
                dbConnection.Open();
                // Guards against Open returning without an open connection; the exception is
                // caught by the outer catch below.
                if (dbConnection.State != ConnectionState.Open)
                {
                    throw new Exception(@"Connection to output database failed !");
                }
                using (var command = new SQLiteCommand(dbConnection))
                {
                    // Items that are not Contact are skipped by OfType.
                    foreach (var contact in lstContacts.OfType<Contact>())
                    {
                        // On cancel it returns at once, and contacts after this point keep no
                        // picture.
                        if (_cancelScan) return;
                        // For example, "… WHERE record_id = {0}" with contact id 12 becomes "…
                        // WHERE record_id = 12".
                        command.CommandText = string.Format(query, contact.Id);
                        // The command is prepared again for each contact because its text changes
                        // each time.
                        command.Prepare();
                        using (var dataReader = command.ExecuteReader())
                        {
                            while (dataReader.Read())
                            {
                                try
                                {
                                    // A null blob is skipped and the next row of the same contact
                                    // is tried.
                                    var blobbytes = dataReader["data"] != DBNull.Value ? (byte[]) dataReader["data"] : null;
                                    if (blobbytes != null)
                                    {
                                        string outputfilepath;
                                        // The helper writes the picture under the output folder
                                        // and returns its path through outputfilepath; false
                                        // leaves the contact unchanged.
                                        var success = ContactProfilePictureHelper.HandleContactBookFile(
                                            backupDir.FullName, outputDir.FullName, blobbytes, contact.Id, out outputfilepath);
                                        if (success)
                                        {
                                            contact.ProfileImage = outputfilepath;
                                            // The first picture saved wins, and the other rows for
                                            // this contact are not read.
                                            break;
                                        }
                                    }
                                }
                                catch (Exception e)
                                {
                                    // A failing row is logged, and the next row for the same
                                    // contact is still tried.
                                    _logger.Warn(e.Message);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Covers connection and command failures; contacts handled before the failure keep
                // the pictures they were given.
                _logger.ErrorException(e.Message, e);
            }
        }

        /// <summary>
        /// Turns address book rows into Contact items whose id is the database rowid, not a
        /// counter. The list fields hold comma-separated values, and the address holds
        /// '+'-separated parts. A row where all eight fields are null or empty is skipped.
        /// </summary>
        private List<BasicData> GetContactsInDb(SQLiteConnection dbConnection, string query)
        {
            var lstContacts = new List<BasicData>();
            using (var command = new SQLiteCommand(dbConnection))
            {
                command.CommandText = query;
                command.Prepare();
                using (var dataReader = command.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        // On cancel the contacts read so far are returned.
                        if (_cancelScan) return lstContacts;
                        try
                        {
                            // A rowid that is not an int makes Convert throw; the row is logged
                            // and skipped.
                            var id = Convert.ToInt32(dataReader["rowid"].ToString());
                            var FIRST = dataReader["FIRST"] != DBNull.Value ? dataReader["FIRST"].ToString() : null;
                            var MIDDLE = dataReader["MIDDLE"] != DBNull.Value ? dataReader["MIDDLE"].ToString() : null;
                            var LAST = dataReader["LAST"] != DBNull.Value ? dataReader["LAST"].ToString() : null;
                            var ORGANIZATION = dataReader["ORGANIZATION"] != DBNull.Value
                                ? dataReader["ORGANIZATION"].ToString()
                                : null;
                            var ContactNumbersData = dataReader["ContactNumbersData"] != DBNull.Value
                                ? dataReader["ContactNumbersData"].ToString()
                                : null;
                            var ContactEmailsData = dataReader["ContactEmailsData"] != DBNull.Value
                                ? dataReader["ContactEmailsData"].ToString()
                                : null;
                            var ContactHomepageData = dataReader["ContactHomepageData"] != DBNull.Value
                                ? dataReader["ContactHomepageData"].ToString()
                                : null;
                            var ContactAddressData = dataReader["ContactAddressData"] != DBNull.Value
                                ? dataReader["ContactAddressData"].ToString()
                                : null;
                            // A row that has no name, organisation, number, email, homepage or
                            // address would become an empty contact, so it is dropped.
                            if (string.IsNullOrEmpty(FIRST) && string.IsNullOrEmpty(MIDDLE) &&
                                string.IsNullOrEmpty(LAST) && string.IsNullOrEmpty(ORGANIZATION) &&
                                string.IsNullOrEmpty(ContactNumbersData) && string.IsNullOrEmpty(ContactEmailsData) &&
                                string.IsNullOrEmpty(ContactHomepageData) && string.IsNullOrEmpty(ContactAddressData))
                                continue;
                            // The fields go in the order first, middle, last and organisation, as
                            // the constructor expects.
                            var contact = new Contact(id, 0, FIRST, MIDDLE, LAST, ORGANIZATION);

                            if (!string.IsNullOrEmpty(ContactEmailsData))
                            {
                                if (ContactEmailsData.Contains(","))
                                {
                                    var emails = ContactEmailsData.Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries);
                                    foreach (var email in emails)
                                    {
                                        contact.Emails.Add(email);
                                    }
                                }
                                else
                                {
                                    contact.Emails.Add(ContactEmailsData);
                                }
                            }
                            if (!string.IsNullOrEmpty(ContactHomepageData))
                            {
                                if (ContactHomepageData.Contains(","))
                                {
                                    var emails = ContactHomepageData.Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries);
                                    foreach (var email in emails)
                                    {
                                        contact.Homepages.Add(email);
                                    }
                                }
                                else
                                {
                                    contact.Homepages.Add(ContactHomepageData);
                                }
                            }
                            // Each number is cleaned by
                            // PhoneNumberParsingUtils.GetCleanPhoneNumber before it is stored, so
                            // that GetContactInformation can compare numbers exactly.
                            if (!string.IsNullOrEmpty(ContactNumbersData))
                            {
                                if (ContactNumbersData.Contains(","))
                                {
                                    var numbers = ContactNumbersData.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                    foreach (var number in numbers)
                                    {
                                        // The Phone is built with id 0, the cleaned number, a null
                                        // label and type 0.
                                        contact.Phones.Add(new Phone(0, PhoneNumberParsingUtils.GetCleanPhoneNumber(number), null, 0));
                                    }
                                }
                                else
                                {
                                    contact.Phones.Add(new Phone(0, PhoneNumberParsingUtils.GetCleanPhoneNumber(ContactNumbersData), null, 0));
                                }
                            }
                            // Without a '+' the whole string becomes the first Address field; with
                            // one it is split into parts.
                            if (!string.IsNullOrEmpty(ContactAddressData))
                            {
                                if (ContactAddressData.Contains("+"))
                                {
                                    // StringSplitOptions.None keeps empty parts, so "+Paris++"
                                    // still places Paris in the second slot.
                                    var addressdata = ContactAddressData.Split(new[] { '+' }, StringSplitOptions.None);
                                    string zip = null, city = null, country = null, type = null;
                                    for (int i = 0; i < addressdata.Length; i++)
                                    {
                                        if (i == 0)
                                            zip = addressdata[i];
                                        if (i == 1)
                                            city = addressdata[i];
                                        if (i == 2)
                                            country = addressdata[i];
                                        if (i == 3)
                                            type = addressdata[i];
                                        // Parts after the fourth are ignored.
                                        if (i > 3)
                                            break;
                                    }
                                    // For example, "75001+Paris+France+home" gives zip 75001, city
                                    // Paris and country France; the fourth part is read into type,
                                    // but it is not passed to the Address.
                                    contact.Addresses.Add(new Address(null, zip, city, country, null));
                                }
                                else
                                {
                                    // The unsplit value is stored as the first Address field, with
                                    // the others null.
                                    contact.Addresses.Add(new Address(ContactAddressData, null, null, null, null));
                                }
                            }

                            // Only contacts that reached this point without throwing are added;
                            // the catch below drops the rest.
                            lstContacts.Add(contact);
                        }
                        catch (Exception e)
                        {
                            _logger.Warn(e.Message);
                        }
                    }

                    return lstContacts;
                }
            }
        }

        /// <summary>
        /// Splits a comma-separated email string into a list; for example, "a@x,,b@y" gives [a@x,
        /// b@y]. A null or empty string gives an empty list.
        /// </summary>
        private List<string> GetEmailsFromStringQueryResult(string str)
        {
            var lst = new List<string>();
            if (string.IsNullOrEmpty(str))
                return lst;
            if (!string.IsNullOrEmpty(str))
            {
                if (str.Contains(","))
                {
                    var arr = str.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    lst.AddRange(arr);
                }
                else
                {
                    lst.Add(str);
                }
            }
            return lst;
        }

        /// <summary>
        /// Splits comma-separated homepages in the same way as the email version, and returns an
        /// empty list for null or empty input.
        /// </summary>
        private List<string> GetHomepagesFromStringQueryResult(string str)
        {
            var lst = new List<string>();
            if (string.IsNullOrEmpty(str))
                return lst;
            if (!string.IsNullOrEmpty(str))
            {
                if (str.Contains(","))
                {
                    var arr = str.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    lst.AddRange(arr);
                }
                else
                {
                    lst.Add(str);
                }
            }
            return lst;
        }

        /// <summary>
        /// Builds one Phone per comma-separated entry, each cleaned the way GetContactsInDb cleans
        /// its numbers; empty input gives an empty list.
        /// </summary>
        private List<Phone> GetContactNumberFromStringQueryResult(string str)
        {
            var lst = new List<Phone>();
            if (string.IsNullOrEmpty(str))
                return lst;
            if (str.Contains(","))
            {
                var arr = str.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var phone in arr)
                {
                    lst.Add(new Phone(0, PhoneNumberParsingUtils.GetCleanPhoneNumber(phone), null, 0));
                }

            }
            else
            {
                lst.Add(new Phone(0, PhoneNumberParsingUtils.GetCleanPhoneNumber(str), null, 0));
            }
            return lst;
        }

        /// <summary>
        /// Builds a one-item address list. With a '+' the parts are read as city, country and zip
        /// in that order, so "Paris+France+75001" gives city Paris, country France and zip 75001.
        /// Without one the whole string is the first Address field. Empty input gives an empty
        /// list.
        /// </summary>
        private List<Address> GetAdressesFromStringQueryResult(string str)
        {
            var lst = new List<Address>();
            if (string.IsNullOrEmpty(str))
                return lst;
            if (str.Contains("+"))
            {
                // Empty parts are kept, so the positions stay fixed even when a field is blank.
                var arr = str.Split(new[] { '+' }, StringSplitOptions.None);
                string city = null, country = null, zip = null, type = null;
                for (int i = 0; i < arr.Length; i++)
                {
                    if (i == 0)
                        city = arr[i];
                    if (i == 1)
                        country = arr[i];
                    if (i == 2)
                        zip = arr[i];
                    if (i == 3)
                        type = arr[i];
                    if (i > 3)
                        break;
                }
                // Only one Address is ever added, whatever the number of parts.
                lst.Add(new Address(null, zip, city, country, null));
            }
            else
            {
                lst.Add(new Address(str, null, null, null, null));
            }
            return lst;
        }

        /// <summary>
        /// Finds the contact behind a call or message address and returns (name, email, profile
        /// image), or three nulls. The input is cleaned first. An address that contains '@' is
        /// matched exactly against the contacts' emails. Next comes an exact phone match, and only
        /// when there is none, a match on the last seven characters.
        /// </summary>
        private Tuple<string, string, string> GetContactInformation(string phonenumber, List<Contact> contactsData)
        {
            // The number is cleaned the same way as the stored contact numbers so that the exact
            // comparison below is fair.
            phonenumber = PhoneNumberParsingUtils.GetCleanPhoneNumber(phonenumber);
            if (!string.IsNullOrEmpty(phonenumber))
            {
                // An address with '@' that matches no email goes on to the phone checks below.
                if (phonenumber.Contains("@"))
                {
                    // For an email match, the address itself is returned as Item2 instead of the
                    // contact's Email property.
                    var contact = contactsData.FirstOrDefault(x => x.Emails.Any(y => y == phonenumber));
                    if (contact != null)
                    {
                        return new Tuple<string, string, string>(contact.Name, phonenumber, contact.ProfileImage);
                    }
                }
                // The exact match is tried first; the suffix fallback in the else branch only runs
                // when no contact holds this exact number.
                if (contactsData.Any(x => x.Phones.Any(y => !string.IsNullOrEmpty(y.Number) && y.Number == phonenumber)))
                {
                    var contact = contactsData.FirstOrDefault(x => x.Phones.Any(y => !string.IsNullOrEmpty(y.Number) && y.Number == phonenumber));
                    if (contact != null)
                    {
                        // For a phone match, Item2 is the contact's Email, which callers use as
                        // the name when Name is empty.
                        return new Tuple<string, string, string>(contact.Name, contact.Email, contact.ProfileImage);
                    }
                }
                else
                {
                    // Compares the last seven characters reversed. For example, "+33612345678" and
                    // "0612345678" both give "8765432" and match. Numbers shorter than seven
                    // characters are compared whole.
                    var reversenumber = new string(phonenumber.Reverse().Take(7).ToArray());
                    foreach (var contact in contactsData)
                    {
                        foreach (var phone in contact.Phones)
                        {
                            // The first contact in list order whose number has the same suffix
                            // wins, even if others match too.
                            if (!string.IsNullOrEmpty(phone.Number) && reversenumber == new string(phone.Number.Reverse().Take(7).ToArray()))
                            {
                                return new Tuple<string, string, string>(contact.Name, contact.Email, contact.ProfileImage);
                            }
                        }
                    }
                }
            }
            // Returned for an empty cleaned number or when no contact matches; all callers check
            // Item1 and Item2 for null or empty.
            return new Tuple<string, string, string>(null, null, null);
        }

        /// <summary>
        /// Maps each calendar row to an Event with ids counting from 0. The dates stay as the raw
        /// strings the database gives.
        /// </summary>
        private List<BasicData> GetCalendarsInDb(SQLiteConnection dbConnection, string query)
        {
            var lstCalendars = new List<BasicData>();
            long id = 0;
            using (var command = new SQLiteCommand(dbConnection))
            {
                command.CommandText = query;
                command.Prepare();
                using (var dataReader = command.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        if (_cancelScan) return lstCalendars;
                        try
                        {
                            var curId = id;
                            var place = dataReader["location_title"] != DBNull.Value
                                ? dataReader["location_title"].ToString()
                                : null;
                            var date = dataReader["start_date"] != DBNull.Value
                                ? dataReader["start_date"].ToString()
                                : null;
                            var endDate = dataReader["end_date"] != DBNull.Value
                                ? dataReader["end_date"].ToString()
                                : null;
                            // ?. only guards against a null reference; a DBNull description or
                            // summary becomes an empty string.
                            var description = dataReader["description"]?.ToString();
                            var summary = dataReader["summary"]?.ToString();
                            var calendar = new Event(curId, 0, place, date, endDate, description,
                                summary);
                            lstCalendars.Add(calendar);
                            id++;
                        }
                        catch (Exception e)
                        {
                            _logger.Warn(e.Message);
                        }
                    }

                    return lstCalendars;
                }
            }
        }

        /// <summary>
        /// Maps local Notes rows to Note items, turning the HTML body into plain text. Ids count
        /// from 0 over the rows that did not throw.
        /// </summary>
        private List<BasicData> GetNotesInDb(SQLiteConnection dbConnection, string query)
        {
            var lstNotes = new List<BasicData>();
            long id = 0;
            using (var command = new SQLiteCommand(dbConnection))
            {
                command.CommandText = query;
                command.Prepare();
                using (var dataReader = command.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        if (_cancelScan) return lstNotes;
                        try
                        {
                            var curId = id;
                            // A DBNull date becomes an empty string, which makes the check below
                            // fall back to the modification date.
                            var entryCreate = dataReader["DATETIME_ZCREATIONDATE"]?.ToString();
                            var entryModified = dataReader["DATETIME_ZMODIFICATIONDATE"]?.ToString();
                            var title = dataReader["ZTITLE"]?.ToString();
                            var content = dataReader["ZCONTENT"]?.ToString();
                            // The stored content is HTML; ConvertHtmlToString turns it into plain
                            // text before the Note is built.
                            content = StringExtension.ConvertHtmlToString(content);
                            // The creation date is preferred; if it is empty, the modification
                            // date is used, and that may be empty as well.
                            if (!string.IsNullOrEmpty(entryCreate))
                            {
                                var note = new Note(curId, 0, entryCreate, title, content);
                                lstNotes.Add(note);
                            }
                            else
                            {
                                var note = new Note(curId, 0, entryModified, title, content);
                                lstNotes.Add(note);
                            }
                            id++;
                        }
                        catch (Exception e)
                        {
                            _logger.Warn(e.Message);
                        }
                    }

                    return lstNotes;
                }
            }
        }

        /// <summary>
        /// Reads iCloud-style note rows, whose body is a gzip blob. Unlike the other readers, it
        /// catches every error itself: on any failure it logs and returns the notes read so far.
        /// </summary>
        private List<BasicData> GetNotesICloudInDb(SQLiteConnection dbConnection, string query)
        {
            var lstNotes = new List<BasicData>();
            long id = 0;
            // This outer try turns a failing command or reader into a partial list instead of an
            // exception for GetDataFromQuery.
            try
            {
                using (var command = new SQLiteCommand(dbConnection))
                {
                    command.CommandText = query;
                    command.Prepare();
                    using (var dataReader = command.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            if (_cancelScan) return lstNotes;
                            try
                            {
                                // These second date pair columns are not in every schema, so they
                                // start as null and are only filled inside the guarded block.
                                string entryCreate1 = null, entryModified1 = null;
                                var curId = id;
                                var entryCreate = dataReader["DATETIME_ZCREATIONDATE"]?.ToString();
                                var entryModified = dataReader["DATETIME_ZMODIFICATIONDATE"]?.ToString();
                                byte[] blobbytes = null;
                                string contentText = null;
                                // If any of these columns is missing, the reader throws; the empty
                                // catch keeps whatever was read before the missing column.
                                try
                                {
                                    if (dataReader["ZDATA"].GetType() == typeof(byte[]))
                                    {
                                        blobbytes = dataReader["ZDATA"] as byte[];
                                    }
                                    entryCreate1 = dataReader["DATETIME_ZCREATIONDATE1"]?.ToString();
                                    entryModified1 = dataReader["DATETIME_ZMODIFICATIONDATE1"]?.ToString();
                                }
                                catch
                                {

                                }
                                // ZTITLE1 and ZSNIPPET are read outside the guard, so if either is
                                // missing the whole row is dropped by the row catch.
                                var title = dataReader["ZTITLE1"]?.ToString();
                                var snippet = dataReader["ZSNIPPET"]?.ToString();
                                try
                                {
                                    // With no blob the content stays null; the snippet is only a
                                    // fallback for a blob that decodes to empty text.
                                    if (blobbytes != null)
                                    {
                                        var textticks = GzippedNotesParsing.DecodeNoteContent(GzippedNotesParsing.Decompress(blobbytes));
                                        // For example, a blob that decompresses but yields ""
                                        // takes the ZSNIPPET text; a decode error leaves the
                                        // content null and is logged.
                                        contentText = string.IsNullOrEmpty(textticks) ? snippet : textticks;
                                    }
                                }
                                catch (Exception e)
                                {
                                    _logger.Warn($"Could not decode note content with title: '{title}'");
                                    _logger.ErrorException(e.Message, e);
                                }
                                
                                // The date is chosen in the order creation, modification, second
                                // creation, second modification, each taken only when it is
                                // non-empty.
                                if (!string.IsNullOrEmpty(entryCreate))
                                {
                                    var note = new Note(curId, 0, entryCreate, title, contentText);
                                    lstNotes.Add(note);
                                }
                                else if (!string.IsNullOrEmpty(entryModified))
                                {
                                    var note = new Note(curId, 0, entryModified, title, contentText);
                                    lstNotes.Add(note);
                                }
                                else if (!string.IsNullOrEmpty(entryCreate1))
                                {
                                    var note = new Note(curId, 0, entryCreate1, title, contentText);
                                    lstNotes.Add(note);
                                }
                                else if (!string.IsNullOrEmpty(entryModified1))
                                {
                                    var note = new Note(curId, 0, entryModified1, title, contentText);
                                    lstNotes.Add(note);
                                }
                                else
                                {
                                    // When no date column has a value, the current time is used,
                                    // formatted with the invariant culture as MM/dd/yyyy HH:mm:ss.
                                    var note = new Note(curId, 0, DateTime.Now.ToString(CultureInfo.InvariantCulture), title, contentText);
                                    lstNotes.Add(note);
                                }
                                id++;
                            }
                            catch (Exception e)
                            {
                                _logger.Warn(e.Message);
                            }
                        }


                    }
                }
            }
            catch (Exception e)
            {
                // An error outside a row, such as in Prepare or ExecuteReader, ends up here, and
                // the partial list below is still returned.
                _logger.ErrorException(e.Message, e);
            }
            return lstNotes;
        }

        /// <summary>
        /// Maps message rows to Message items, adds contact names and profile images through
        /// GetContactInformation, and resolves any attachment inside the backup. contactsData must
        /// only hold Contact items. A message keeps its place in the list even when its attachment
        /// cannot be found.
        /// </summary>
        private List<BasicData> GetSMSInDb(SQLiteConnection dbConnection, string query,
            DirectoryInfo backupDir, DirectoryInfo outputDir, string iOSVersion, List<BasicData> contactsData)
        {
            var lstMessages = new List<BasicData>();
            long id = 0;
            // The contacts are copied and cast once so that each row's lookup uses the same list.
            var lstContacts = contactsData.ToList().Cast<Contact>().ToList();
            using (var command = new SQLiteCommand(dbConnection))
            {
                command.CommandText = query;
                command.Prepare();
                using (var dataReader = command.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        if (_cancelScan) return lstMessages;
                        try
                        {
                            var curId = id;
                            // UID, the row's message key, becomes the Message guid.
                            var guid = dataReader["UID"].ToString();
                            var phone = dataReader["chat_identifier"]?.ToString();
                            var text = dataReader["TEXT"]?.ToString();
                            var date = dataReader["MSGDATE"] != DBNull.Value ? dataReader["MSGDATE"].ToString() : null;
                            var type = dataReader["is_from_me"] != DBNull.Value
                                ? int.Parse(dataReader["is_from_me"].ToString())
                                : 0;
                            // FK_HANDLE_ID is passed for both conversation arguments of the
                            // Message; int.Parse throws on null, and the catch then drops the row.
                            var conversationId = int.Parse(dataReader["FK_HANDLE_ID"].ToString());
                            // The iMessage flag is true only when MSG_SERVICE is exactly
                            // "iMessage"; null or any other service gives false.
                            var service = dataReader["MSG_SERVICE"] != DBNull.Value
                                ? dataReader["MSG_SERVICE"].ToString()
                                : null;
                            var filename = dataReader["filename"]?.ToString();
                            var tuple = GetContactInformation(phone, lstContacts);

                            // The attachment is only located in the backup here; the scan copies it
                            // later from FirstAttachmentDescription.
                            string attachmentfullpath = null;
                            MessageAttachementDescriptor attachment = null;
                            // Attachment resolution only runs when the row names a file; a null
                            // descriptor is logged and the message is kept.
                            if (!string.IsNullOrEmpty(filename))
                            {
                                attachment = MessageAttachementHelper.ResolveSHA1AttachmentFile(backupDir.FullName,
                                    ScanType.Messages, filename);
                                // The message is still built and added with a null
                                // FirstAttachmentDescription.
                                if (attachment == null)
                                {
                                    _logger.Warn("attachment failed to be handled: " + filename);
                                }
                            }

                            var message = new Message(curId, 0, guid, text, phone,
                                service != null && service == "iMessage",
                                date, type, conversationId, conversationId, attachmentfullpath, tuple.Item1, tuple.Item2, tuple.Item3)
                                { FirstAttachmentDescription = attachment };
                            // Only runs when attachmentfullpath is set. HEIC attachments are left
                            // out because GetAllData converts them later and sets their thumbnail
                            // then.
                            if (!string.IsNullOrEmpty(attachmentfullpath) && !HEicConverter.IsHEIC(attachmentfullpath))
                            {
                                var extension = Path.GetExtension(attachmentfullpath);
                                var dir = attachmentfullpath.Substring(0, attachmentfullpath.Length - extension.Length);
                                // The thumbnail sits next to the attachment; for example,
                                // "C:\out\img.png" gives "C:\out\img_thumbnail.jpg".
                                var thumbnailoutputfile = Path.Combine(dir + "_thumbnail.jpg");
                                var thumbresult = ImageUtils.ResizeImageFromFilePath(attachmentfullpath, thumbnailoutputfile);
                                if (thumbresult)
                                {
                                    message.FirstAttachment.ThumbnailPath = thumbnailoutputfile;
                                }
                            }
                            lstMessages.Add(message);
                            id++;
                        }
                        catch (Exception e)
                        {
                            _logger.Warn(e.Message);
                        }
                    }

                    return lstMessages;
                }
            }
        }

        /// <summary>
        /// Maps browser history rows to BrowserHistoryEntry items with ids from 0. The visit time
        /// stays a raw string and the visit count defaults to 0.
        /// </summary>
        private List<BasicData> GetInternetHistoryInDb(SQLiteConnection dbConnection, string query)
        {
            var lstHistory = new List<BasicData>();
            long id = 0;
            using (var command = new SQLiteCommand(dbConnection))
            {
                command.CommandText = query;
                command.Prepare();
                using (var dataReader = command.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        if (_cancelScan) return lstHistory;
                        try
                        {
                            var curId = id;
                            var url = dataReader["url"]?.ToString();
                            var title = dataReader["title"]?.ToString();
                            var date = dataReader["visit_time"] != DBNull.Value
                                ? dataReader["visit_time"].ToString()
                                : null;
                            // int.Parse throws on a non-numeric count; the row is then logged and
                            // skipped.
                            var count = dataReader["visit_count"] != DBNull.Value
                                ? int.Parse(dataReader["visit_count"].ToString())
                                : 0;

                            var history = new BrowserHistoryEntry(curId, 0, url, title, date, count);

                            lstHistory.Add(history);
                            id++;
                        }
                        catch (Exception e)
                        {
                            _logger.Warn(e.Message);
                        }
                    }

                    return lstHistory;
                }
            }
        }

        /// <summary>
        /// Maps WhatsApp message rows to WhatsappMessage items, taking the phone number from the
        /// sender id and resolving the attachment and profile picture inside the backup. Ids count
        /// from 0 over the rows that did not throw.
        /// </summary>
        private List<BasicData> GetWhatsAppMessagesInDb(SQLiteConnection dbConnection, string query,
            DirectoryInfo backupDir, DirectoryInfo outputDir, string iOSVersion)
        {
            var lstMessages = new List<BasicData>();
            long id = 0;
            using (var command = new SQLiteCommand(dbConnection))
            {
                command.CommandText = query;
                command.Prepare();
                using (var dataReader = command.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        if (_cancelScan) return lstMessages;
                        try
                        {
                            var curId = id;
                            // Convert.ToInt32 throws on an empty or non-numeric session, which
                            // drops the row.
                            var convoId = Convert.ToInt32(dataReader["ZCHATSESSION"].ToString());
                            var text = dataReader["ZTEXT"]?.ToString();
                            var date = dataReader["ZDATETIME"] != DBNull.Value ? dataReader["ZDATETIME"].ToString() : null;
                            var type = dataReader["ZISFROMME"] != DBNull.Value
                                ? int.Parse(dataReader["ZISFROMME"].ToString())
                                : 0;
                            var name = dataReader["ZPUSHNAME"]?.ToString();
                            var fromjid = dataReader["ZPHONENUMBER"]?.ToString();
                            var filename = dataReader["ZMEDIALOCALPATH"]?.ToString();
                            var filepicture = dataReader["ZPROFILEPICTUREITEM"]?.ToString();


                            string phone = null;
                            if (!string.IsNullOrEmpty(fromjid))
                            {
                                // Split always returns at least one element, so the Length check
                                // below always holds.
                                var phoneArr = fromjid.Split(new[] { '@' });
                                if (phoneArr.Length > 0)
                                {
                                    phone = phoneArr[0];
                                }
                            }

                            // Attachment and profile picture are only located in the backup here; the
                            // scan copies them later from the descriptors. As for SMS, a message
                            // whose attachment is not found is kept without it.
                            string attachmentfullpath = null;
                            MessageAttachementDescriptor attachment = null;
                            if (!string.IsNullOrEmpty(filename))
                            {
                                attachment = MessageAttachementHelper.ResolveSHA1AttachmentFile(backupDir.FullName,
                                    ScanType.WhatsApp, filename);
                                if (attachment == null)
                                {
                                    _logger.Warn("whatsapp attachment failed to be handled: " + filename);
                                }
                            }

                            // As with attachments, a profile picture that cannot be found is
                            // logged and the message is kept without it.
                            MessageContactProfilePictureDescriptor profilePicture = null;
                            if (!string.IsNullOrEmpty(filepicture))
                            {
                                profilePicture = ContactProfilePictureHelper.ResolveSHA1AttachmentFile(
                                    backupDir.FullName, ScanType.WhatsApp, filepicture);
                                if (profilePicture == null)
                                {
                                    _logger.Warn("whatsapp profile picture failed to be handled: " + filepicture);
                                }
                            }
                            // The constructor takes type, date, text, conversation id, attachment
                            // path, push name and phone in that order; the descriptors are set
                            // afterwards for the later copy step.
                            var message = new WhatsappMessage(curId, 0, type, date, text, convoId,
                                attachmentfullpath, name, phone)
                                { FirstAttachmentDescription = attachment, ProfileImageAttachmentDescription = profilePicture };
                            lstMessages.Add(message);
                            id++;
                        }
                        catch (Exception e)
                        {
                            _logger.Warn(e.Message);
                        }
                    }

                    return lstMessages;
                }
            }
        }

        /// <summary>
        /// Maps Kik message rows to KikMessage items with ids from 0; the attachment argument is
        /// always null here.
        /// </summary>
        private List<BasicData> GetKikMessagesInDb(SQLiteConnection dbConnection, string query)
        {
            var lstMessages = new List<BasicData>();
            long id = 0;
            using (var command = new SQLiteCommand(dbConnection))
            {
                command.CommandText = query;
                command.Prepare();
                using (var dataReader = command.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        if (_cancelScan) return lstMessages;
                        try
                        {
                            var curId = id;
                            var text = dataReader["ZBODY"]?.ToString();
                            var date = dataReader["ZDATE"] != DBNull.Value ? dataReader["ZDATE"].ToString() : null;
                            var type = dataReader["IS_FROM_ME"] != DBNull.Value
                                ? int.Parse(dataReader["IS_FROM_ME"].ToString())
                                : 0;
                            // A CHAT_ID that is null or not numeric makes int.Parse throw, and the
                            // row is logged and skipped.
                            var convoId = int.Parse(dataReader["CHAT_ID"].ToString());
                            var name = dataReader["ZDISPLAYNAME"] != DBNull.Value
                                ? dataReader["ZDISPLAYNAME"].ToString()
                                : null;
                            var photo = dataReader["ATTACHMENT_CONTENT_ID"]?.ToString();
                            // ATTACHMENT_CONTENT_ID is read into photo but not passed to the
                            // KikMessage.
                            var message = new KikMessage(curId, 0, text, date, type, convoId, null, name);
                            lstMessages.Add(message);
                            id++;
                        }
                        catch (Exception e)
                        {
                            _logger.Warn(e.Message);
                        }
                    }

                    return lstMessages;
                }
            }
        }

        /// <summary>
        /// Maps Viber rows to ViberMessage items. Then, for each conversation with more than one
        /// distinct phone, it gives every message in it the joined phones and names. The direction
        /// comes from ZSTATE: only "received" counts as incoming.
        /// </summary>
        private List<BasicData> GetViberMessagesInDb(SQLiteConnection dbConnection, string query)
        {
            var lstMessages = new List<BasicData>();
            long id = 0;
            using (var command = new SQLiteCommand(dbConnection))
            {
                command.CommandText = query;
                command.Prepare();
                using (var dataReader = command.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        if (_cancelScan) return lstMessages;
                        try
                        {
                            var curId = id;
                            var text = dataReader["ZTEXT"]?.ToString();
                            var date = dataReader["ZDATE"] != DBNull.Value ? dataReader["ZDATE"].ToString() : null;
                            var info = dataReader["ZSTATE"] != DBNull.Value ? dataReader["ZSTATE"].ToString() : null;
                            var phone = dataReader["ZPHONE"] != DBNull.Value ? dataReader["ZPHONE"].ToString() : null;
                            var conversationId = int.Parse(dataReader["CHAT_ID"].ToString());
                            var chatname = dataReader["CHATNAME"] != DBNull.Value
                                ? dataReader["CHATNAME"].ToString()
                                : null;
                            var name = dataReader["ZMAINNAME"] != DBNull.Value
                                ? dataReader["ZMAINNAME"].ToString()
                                : null;
                            // Anything other than "received", including null, gives type 1.
                            var type = info == "received" ? 0 : 1;
                            var message = new ViberMessage(curId, 0, text, phone, date, type, conversationId, null, name,
                                chatname);
                            lstMessages.Add(message);
                            id++;
                        }
                        catch (Exception e)
                        {
                            _logger.Warn(e.Message);
                        }
                    }
                }

                // This runs after the reader is disposed. The Cast cannot fail, because this
                // method only adds ViberMessage items.
                var queryresultobjects = lstMessages.ToList().Cast<ViberMessage>().ToList();
                var conversationsGrouped = queryresultobjects.GroupBy(x => x.ConversationId).ToList();
                var separator = ", ";
                foreach (var conversation in conversationsGrouped)
                {
                    // Only conversations with at least two distinct phone values are rewritten; a
                    // null phone counts as a value.
                    if (queryresultobjects.Where(x => x.ConversationId == conversation.Key)
                            .Select(y => y.Phone).Distinct().Count() > 1)
                    {
                        // For example, a conversation with messages from "111" (Ann) and "222"
                        // (Bob) gets Phone "111, 222" and Name "Ann, Bob" on every message.
                        var phones = queryresultobjects.Where(x => x.ConversationId == conversation.Key)
                            .Select(y => y.Phone).Distinct().Aggregate((current, next) => current + separator + next);
                        var names = queryresultobjects.Where(x => x.ConversationId == conversation.Key)
                            .Select(y => y.Name).Distinct().Aggregate((current, next) => current + separator + next);

                        // Each message in the group gets the same joined strings, so a group chat
                        // shows all of its members on every row.
                        conversation.ToList().ForEach(x =>
                        {
                            x.Phone = phones;
                            x.Name = names;
                        });

                    }
                }
                return lstMessages;
            }
        }

        /// <summary>
        /// Builds a version string from the file version of lib\recovery_library.dll, a path
        /// relative to the process working directory. Any error, such as a missing file, gives
        /// null.
        /// </summary>
        public Task<string> GetRecoveryLibraryVersion()
        {
            return Task.Factory.StartNew(() =>
            {
                string result = null;

                try
                {
                    // The version info is read three times, once for each part.
                    var major = FileVersionInfo.GetVersionInfo(@"lib\recovery_library.dll").FileMajorPart;
                    var minor = FileVersionInfo.GetVersionInfo(@"lib\recovery_library.dll").FileMinorPart;
                    var build = FileVersionInfo.GetVersionInfo(@"lib\recovery_library.dll").FileBuildPart;
                    // Parts equal to zero are left out; for example, 3.1.0 gives "3.1" and 2.0.5
                    // gives "2.5".
                    if (major > 0)
                        result = major.ToString();
                    if (minor > 0)
                        result += "." + minor;
                    if (build > 0)
                        result += "." + build;
                }
                catch (Exception)
                {
                    // ignored
                }

                // Null when the major part is 0 and the minor and build parts are 0 too, or when
                // reading the file failed.
                return result;
            });
        }

        /// <summary>
        /// Reads the version attribute of the root querys element of the query XML file. A null or
        /// empty path or a missing file gives an empty string; a missing attribute or a load error
        /// gives null.
        /// </summary>
        public Task<string> GetQueryFileVersion(string queryFilePath)
        {
            return Task.Factory.StartNew(() =>
            {
                string result = null;
                // Returns an empty string instead of null, so callers can tell "no file given"
                // apart from "could not read".
                if (string.IsNullOrEmpty(queryFilePath))
                {
                    return string.Empty;
                }
                try
                {
                    if (!File.Exists(queryFilePath))
                    {
                        return string.Empty;
                    }
                    var xDoc = new XmlDocument();
                    // A null XmlResolver stops the load from fetching any external DTD or entity.
                    xDoc.XmlResolver = null;
                    xDoc.Load(queryFilePath);
                    // If the root element is not querys, SelectSingleNode returns null; the
                    // property access then throws and the catch below returns null.
                    result = xDoc.DocumentElement.SelectSingleNode("/querys").Attributes["version"]?.InnerText;
                }
                catch (Exception e)
                {
                    _logger.Warn("Impossible to read Query xml file, schema changed ?");
                    _logger.ErrorException(e.Message, e);

                    // result is still null here, because the only assignment is the one that
                    // threw.
                    return result;
                }

                return result;
            });
        }

        /// <summary>
        /// Runs native init. HandleProcessCorruptedStateExceptions lets the catch see
        /// corrupted-state exceptions, such as access violations raised in the native library.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        private long InitLibrary(ref RecoveryParameters parameters)
        {
            try
            {
                // Returns whatever the native init returns; GetAllData only logs this value and
                // decides on _processInitFailed.
                return Wrapper.Init(ref parameters);
            }
            catch (Exception e)
            {
                _logger.ErrorException(e.Message, e);
                _processInitFailed = true;
            }

            // -1 comes with _processInitFailed set, and GetAllData reports the failure through
            // RecoveryWrapperFailedToInit.
            return -1;
        }

        /// <summary>
        /// Asks the native library to recover deleted rows for one type. An exception, including a
        /// corrupted-state one, sets _processRecoverFailed instead of being thrown on.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        private void Recover(ScanType scanType)
        {
            try
            {
                // The device OS is passed as UnknownOS; the real OS and version were given to the
                // library in RecoveryParameters at init.
                Wrapper.Recover(1, DeviceOS.UnknownOS, scanType);
            }
            catch (Exception e)
            {
                _logger.ErrorException(e.Message, e);
                _processRecoverFailed = true;
            }
        }

        /// <summary>
        /// Fetches the native output of the last Recover call as a string, which ParseRecoveredData
        /// reads as JSON. On an exception it sets _processGetDataFailed and returns null.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        private string GetData()
        {
            try
            {
                return Wrapper.GetData();
            }
            catch (Exception e)
            {
                _logger.ErrorException(e.Message, e);
                _processGetDataFailed = true;
            }

            // default(string) is null; the caller checks the failure flag before it uses the
            // value.
            return default(string);
        }

        /// <summary>
        /// Fetches the query set for a type from the native library, keyed by a major.minor version
        /// string. For example, "16.4" passes 16 and 4. A single number such as "16" fails
        /// Version.TryParse, and null is returned without calling the library.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        private string GetQueryForScanType(ScanType scanType, string deviceOsVersion)
        {
            if (string.IsNullOrEmpty(deviceOsVersion))
                return null;

            Version iOSVersion;
            // Version.TryParse needs at least a major and a minor part; extra build or revision
            // parts are parsed but not used.
            if (!Version.TryParse(deviceOsVersion, out iOSVersion))
                return null;


            string result = null;
            try
            {
                // For Viber the caller passes the app version instead of the iOS version, so the
                // same parsing applies to "9.4".
                result = Wrapper.GetRetrievalQuery(iOSVersion.Major, iOSVersion.Minor, scanType);
            }
            catch (Exception e)
            {
                // The model is passed as null here, unlike the Recover and GetData failure events.
                RecoveryWrapperGetQueryFailed?.Invoke(this,
                    new RecoveryWrapperRunFailedEventArgs(scanType, null, deviceOsVersion, e.Message));
                _logger.ErrorException(e.Message, e);
            }

            return result;
        }

        /// <summary>
        /// Opens the SQLite file, sends the query to the reader for the scan type, and always
        /// closes the connection. On a known type it returns the reader's list. For an unlisted
        /// type or any caught error it returns an empty list. For Notes with a subname other than
        /// "notes_iCloud" on a non-cloud backup, no reader runs and the null result is returned as
        /// is.
        /// </summary>
        private List<BasicData> GetDataFromQuery(ScanType scanType, string databaseFilePath, string query,
            DirectoryInfo backupDir = null, DirectoryInfo outputDir = null, string iOSVersion = null,
            List<BasicData> contactsData = null, string query_name = null, List<ManifestDbData> manifestData = null)
        {
            SQLiteConnection dbConnection = null;
            List<BasicData> retrievedItems = null;
            try
            {
                // The path is joined straight into the connection string, so a path that contains
                // ';' would break it.
                dbConnection = new SQLiteConnection(@"data source=" + databaseFilePath + "; Version = 3;");
                dbConnection.Open();
                // Guards against Open returning without an open connection; the exception lands in
                // the general catch below.
                if (dbConnection.State != ConnectionState.Open)
                {
                    throw new Exception(@"Connection to output database failed !");
                }

                _logger.Info($"Entering processing for existing data for scantype : {scanType}");
                switch (scanType)
                {
                    // Photo and Video share the lock so that their media queries, which can target
                    // the same database, run one at a time.
                    case ScanType.Photo:
                    case ScanType.Video:
                        {
                            // The same lock guards the header check in GetAllData, so a media
                            // thread waits for the other one's check or query to finish.
                            lock (_lockObject)
                            {
                                retrievedItems = GetMediasInFileTable(dbConnection, query, backupDir, outputDir, iOSVersion,
                                scanType, manifestData);
                            }

                        }
                        break;
                    case ScanType.CallHistory:
                        retrievedItems = GetCallsInDb(dbConnection, query, contactsData);
                        break;
                    case ScanType.Contacts:
                        retrievedItems = GetContactsInDb(dbConnection, query);
                        break;
                    case ScanType.Calendar:
                        retrievedItems = GetCalendarsInDb(dbConnection, query);
                        break;
                    // Cloud backups always use the iCloud note parser. Local backups choose the
                    // parser by the query subname: none means the local parser, and "notes_iCloud"
                    // means the iCloud one.
                    case ScanType.Notes:
                        {
                            // A cloud source wins over the subname, so every Notes query of a
                            // cloud backup goes to the blob-decoding parser.
                            if (_backupSource == BackupSource.FromCloud)
                            {
                                retrievedItems = GetNotesICloudInDb(dbConnection, query);
                            }
                            else if (string.IsNullOrEmpty(query_name))
                            {
                                retrievedItems = GetNotesInDb(dbConnection, query);
                            }
                            else if (query_name == "notes_iCloud")
                            {
                                // Any other subname matches neither branch, so retrievedItems
                                // stays null.
                                retrievedItems = GetNotesICloudInDb(dbConnection, query);
                            }
                        }
                        break;
                    case ScanType.Messages:
                        retrievedItems = GetSMSInDb(dbConnection, query, backupDir, outputDir,
                            iOSVersion, contactsData);
                        break;
                    case ScanType.InternetHistory:
                        retrievedItems = GetInternetHistoryInDb(dbConnection, query);
                        break;
                    case ScanType.WhatsApp:
                        retrievedItems = GetWhatsAppMessagesInDb(dbConnection, query, backupDir, outputDir, iOSVersion);
                        break;
                    case ScanType.Kik:
                        retrievedItems = GetKikMessagesInDb(dbConnection, query);
                        break;
                    case ScanType.Viber:
                        retrievedItems = GetViberMessagesInDb(dbConnection, query);
                        break;

                    // Types with no database reader, for example Contacts images, get an empty
                    // list; the finally block still closes the connection.
                    default: return new List<BasicData>();
                }
                _logger.Info($"Exiting processing for existing data for scantype : {scanType}");

                // The finally below runs before the value is handed back, logging the count and
                // closing the connection.
                return retrievedItems;
            }
            catch (SQLiteException ex)
            {
                // Only the Corrupt result code raises the event; other SQLite errors, such as a
                // locked or non-database file, are only logged.
                if (ex.ResultCode == SQLiteErrorCode.Corrupt)
                {
                    DataBaseIsCorruptedOrNotReadable?.Invoke(this, new DatabaseUnreadableEventArgs(scanType, _backupSource, ex.Message));
                }
                _logger.ErrorException(ex.Message, ex);
            }
            catch (Exception e)
            {
                _logger.ErrorException(e.Message, e);
            }
            finally
            {
                // When no list was built, the count shows as blank in the log.
                _logger.Info($"{retrievedItems?.Count} record(s) has/have been retrieved for scantype : {scanType}");
                try
                {
                    // Close is guarded so that an error while closing cannot hide the list already
                    // being returned.
                    dbConnection?.Close();
                }
                catch (Exception e)
                {
                    _logger.Warn("Finally clause from GetDataFromQuery() raised an exception");
                    _logger.ErrorException(e.Message, e);
                }
            }

            // Reached only after an exception was caught, so a failed read looks the same as an
            // empty table to the caller.
            return new List<BasicData>();
        }

        /// <summary>
        /// Parses the native GetData JSON of one scan type; recovered ids continue after the
        /// highest id in items.
        /// </summary>
        private List<BasicData> ParseRecoveredData(ScanType _scanType, string data, List<BasicData> items, List<BasicData> contactsData)
        {
            // Photo, Video and any other type not listed below leave this empty list, so nothing
            // is recovered for them.
            List<BasicData> lstRecovered = new List<BasicData>();
            //Json extraction
            switch (_scanType)
            {
                case ScanType.Calendar:
                    // The second argument is the id offset. For example, retrieved ids 0 to 41
                    // give 41, and an empty items list gives 0.
                    lstRecovered = GetCalendarItems.FromJson(data,
                        items.Count == 0 ? 0 : items.Max(x => x.Id));
                    break;
                case ScanType.CallHistory:
                    lstRecovered = GetCallHistoryItems.FromJson(data,
                        items.Count == 0 ? 0 : items.Max(x => x.Id));
                    // contactsData must only hold Contact items, or this Cast throws and the
                    // caller reports a parsing failure.
                    var ccds = contactsData.ToList().Cast<Contact>().ToList();
                    foreach (var callItem in
                        lstRecovered.ToList().Cast<Call>().ToList())
                    {
                        // Recovered calls only hold a number; the name comes from the same contact
                        // matching that the retrieved calls use.
                        var result =
                            GetContactInformation(callItem.Phone, ccds);

                        // The contact name is preferred, then the matched email; with neither, the
                        // Name set by the JSON parser stays.
                        if (!string.IsNullOrEmpty(result.Item1))
                        {
                            callItem.Name = result.Item1;
                        }
                        else if (!string.IsNullOrEmpty(result.Item2))
                        {
                            callItem.Name = result.Item2;
                        }
                    }
                    break;
                case ScanType.Contacts:
                    lstRecovered = GetContactItems.FromJson(data,
                        items.Count == 0 ? 0 : items.Max(x => x.Id));
                    break;
                case ScanType.Notes:
                    lstRecovered = GetNotesItems.FromJson(data,
                        items.Count == 0 ? 0 : items.Max(x => x.Id));
                    break;
                case ScanType.Messages:
                    {
                        // Recovered messages use the same id offset as the other types.
                        lstRecovered = GetMessageItems.FromJson(data,
                            items.Count == 0 ? 0 : items.Max(x => x.Id));

                        // items must only hold Message objects; it is the retrieved list that
                        // GetSMSInDb builds.
                        var cd = items.Cast<Message>().ToList();
                        foreach (var recoveredMessage in
                            lstRecovered.ToList().Cast<Message>().ToList())
                        {
                            if (cd.Count > 0)
                            {
                                // The first retrieved message of the same conversation gives the
                                // recovered message its phone and display name; with no retrieved
                                // messages, the parsed values stay.
                                var existingById =
                                    cd.FirstOrDefault(x =>
                                        x.ConversationId == recoveredMessage.ConversationId);
                                if (existingById != null)
                                {
                                    recoveredMessage.Phone = existingById.Phone;
                                    recoveredMessage.Name = existingById.Name;
                                }
                            }
                        }
                    }
                    break;
                // WhatsApp, Viber, Kik and InternetHistory only offset ids and do no further
                // matching.
                case ScanType.WhatsApp:
                    lstRecovered = GetWhatsAppMessageItems.FromJson(data,
                        items.Count == 0 ? 0 : items.Max(x => x.Id));
                    break;
                case ScanType.Viber:
                    lstRecovered = GetViberMessageItems.FromJson(data,
                        items.Count == 0 ? 0 : items.Max(x => x.Id));
                    break;
                case ScanType.Kik:
                    lstRecovered = GetKikMessageItems.FromJson(data,
                        items.Count == 0 ? 0 : items.Max(x => x.Id));
                    break;
                case ScanType.InternetHistory:
                    lstRecovered = GetSafariHistoryItems.FromJson(data,
                        items.Count == 0 ? 0 : items.Max(x => x.Id));
                    break;

            }
            // An exception from a FromJson call is not caught here but goes to the caller, which
            // raises RecoveryParsingDataFailed.
            return lstRecovered;
        }

        /// <summary>
        /// Keeps the recovered items whose GetHashCode differs from that of every retrieved item,
        /// so the result depends on how each item type overrides GetHashCode. For example,
        /// retrieved hashes {7, 9} and recovered hashes {9, 12} keep only the item with hash 12.
        /// Each recovered item is checked against the whole retrieved list.
        /// </summary>
        private List<BasicData> DoFiltering(ScanType scantype, List<BasicData> lstRecovered,
            List<BasicData> lstRetrieved)
        {
            var result = new List<BasicData>();
            foreach (var recoveredData in lstRecovered)
            {
                // All returns true on an empty retrieved list, so then every recovered item is
                // kept.
                if (lstRetrieved.All(x => x.GetHashCode() != recoveredData.GetHashCode()))
                {
                    result.Add(recoveredData);
                }
            }
            return result;
        }


        /// <summary>
        /// Starts a scan and returns once the worker has been started; the results arrive only
        /// through events. The native library must be initialised before any Recover call, and
        /// contacts must be read before calls and messages so that names can be matched. All flags
        /// are reset here, so a new call must not overlap a running scan.
        /// </summary>
        public void GetAllData(Guid scanId, DirectoryInfo backupDir, DirectoryInfo outputDir, FileInfo signatureFile,
            ScanType scanTypes, DeviceOS deviceOs, string deviceOsVersion, bool isRecoveryFromDevice, string deviceId,
            string modelName, DirectoryInfo defaultPath, FileInfo queryFile, BackupSource backupSource)
        {
            // Init and each Recover run through sThread.Execute; the failure flag checks right
            // after those calls rely on Execute returning only after the action has run.
            SerialThread sThread = new SerialThread();
            // A fresh lock and cleared flags keep a cancel or failure from a previous scan out of
            // this one.
            _lockObject = new object();
            _processInitFailed = false;
            _processRecoverFailed = false;
            _processGetDataFailed = false;
            _cancelScan = false;
            _stopScan = false;
            _paused = false;
            _backupSource = backupSource;
            // Counts the HEIC conversions still pending; the success branch of RunWorkerCompleted
            // waits until it reaches zero.
            var heicConversionProcess = 0;

            _logger.Info("Recovery lib GetAllData is starting.");

            _logger.Info($"Scantype to recover :");
            // GetScanTypes expands the flags value into single types; the All marker is left out
            // of the log and of every list below.
            scanTypes.GetScanTypes()
                .Where(t => t != ScanType.All)
                .ToList()
                .ForEach(x => { _logger.Info($"{x.ToString()}"); });

            try
            {
                // Every path is passed with forward slashes, and the native log goes to
                // recovery.log in the output folder. A null defaultPath is passed as null.
                var props = new RecoveryParameters(backupDir.FullName.Replace('\\', '/'),
                    signatureFile.FullName.Replace('\\', '/'),
                    queryFile.FullName.Replace('\\', '/'),
                    Path.Combine(outputDir.FullName, "recovery.log").Replace('\\', '/'),
                    deviceOs, deviceOsVersion, modelName, deviceId,
                    LogPriority.Error | LogPriority.Info |
                    LogPriority.Debug | LogPriority.Warn,
                    isRecoveryFromDevice,
                    defaultPath != null ? defaultPath.FullName.Replace('\\', '/') : null,
                    _insertionRowCount);

                // Runs on the serial thread; only the failure flag, not lRet, decides whether the
                // scan goes on.
                sThread.Execute(() =>
                {
                    long lRet = -1;
                    lRet = InitLibrary(ref props);
                    _logger.Info($"Scan {scanId} init with result : {lRet}.");
                });

                // InitLibrary catches its own errors, so a native failure shows up here as the
                // flag rather than as an exception.
                if (_processInitFailed)
                {
                    RecoveryWrapperFailedToInit?.Invoke(this, null);
                    _logger.Info($"Scan {scanId} failed to init.");
                    return;
                }
            }
            catch (Exception e)
            {
                // Catches errors raised outside InitLibrary's own catch, such as a null directory
                // while building the parameters.
                RecoveryWrapperFailedToInit?.Invoke(this, null);
                _logger.ErrorException("Recovery library failed to init.", e);
                return;
            }


            // Holds one (type, items) entry per scan type. It is shared by the contact thread, the
            // per-type threads, the recovery loop and RunWorkerCompleted, which writes one
            // WriteDataTypeItems event per entry in list order.
            var lstAllRetrievedDataByScanType = new List<Tuple<ScanType, List<BasicData>>>();
            // Declared outside the worker so that RunWorkerCompleted can abort the per-type
            // threads on cancel.
            var tProcess = new List<Tuple<ScanType, Thread>>();
            // Kept outside the worker for the same reason, so the contact thread can be aborted as
            // well.
            Thread _threadContact = null;

            // Cancellation goes through _cancelScan and e.Cancel, not CancelAsync, so worker
            // cancellation support is turned off.
            var bw = new BackgroundWorker { WorkerSupportsCancellation = false };
            bw.DoWork += (s, e) =>
            {

                // A missing or unparsable OS version ends the worker with nothing collected;
                // RunWorkerCompleted then writes nothing and reports Finished.
                if (string.IsNullOrEmpty(deviceOsVersion))
                {
                    return;
                }

                Version iOSVersion;
                // Version.TryParse needs major.minor, the same rule GetQueryForScanType uses.
                if (!Version.TryParse(deviceOsVersion, out iOSVersion))
                {
                    return;
                }


                // All selected types, including Contacts; the recovery loop goes through them in
                // this order.
                var scanType = scanTypes.GetScanTypes().Where(t => t != ScanType.All)
                    .ToArray();

                // The types that get their own query thread; Contacts is left out because the
                // contact thread reads it first.
                var allDeletedData = scanTypes.GetScanTypes().Where(p => p != ScanType.All
                                                                         && p != ScanType.Contacts).ToArray();

                // Manifest.db is tried first; an empty result falls back to ManifestDecrypted.db,
                // and the entries found feed the media and attachment lookups.
                var manifestdbdata = ManifestDBUtils.GetManifestDbFiles(Path.Combine(backupDir.FullName, "Manifest.db"));
                if (manifestdbdata.Count == 0)
                {
                    manifestdbdata = ManifestDBUtils.GetManifestDbFiles(Path.Combine(backupDir.FullName, "ManifestDecrypted.db"));
                }
                // The attachment helper is given the backup folder and manifest entries before any
                // message thread resolves attachments.
                MessageAttachementHelper.Init(backupDir.FullName, manifestdbdata);

                //On fait le cas particulier pour les contacts en premier
                var isContactItemSelected = scanType.Any(x => x == ScanType.Contacts);
                // Replaced by the contacts query result. It stays empty when no contact query
                // runs, and the lookups then find no names.
                var contactsData = new List<BasicData>();
                // Contacts are read when Contacts, CallHistory or Messages is selected, because
                // calls and messages take their names from this list.
                _threadContact = new Thread(() =>
                {
                    //Process All contact pictures
                    if (scanType.Any(x => isContactItemSelected || x == ScanType.CallHistory || x == ScanType.Messages))
                    {
                        // If the picture folder cannot be created, the thread ends and
                        // contactsData stays empty.
                        if (!ContactProfilePictureHelper.CreateContactProfilePicturesFolder(outputDir.FullName)) return;
                        if (_cancelScan)
                        {
                            _logger.Info($"Scan {scanId} is going to be cancelled.");
                            _paused = true;
                            e.Cancel = true;
                            return;
                        }
                        // The Contacts query set may hold several queries: one with no subname
                        // reads the contacts, and "contacts_images" adds pictures to the list read
                        // so far, so it must come after the contacts query.
                        var queryObjs = QueryData.Deserialize(GetQueryForScanType(ScanType.Contacts, deviceOsVersion));
                        // A null query string from GetQueryForScanType goes through
                        // QueryData.Deserialize; an empty result skips contacts altogether.
                        if (queryObjs.Count > 0)
                        {
                            foreach (var queryObj in queryObjs)
                            {
                                if (_cancelScan)
                                {
                                    _logger.Info($"Scan {scanId} is going to be cancelled.");
                                    _paused = true;
                                    e.Cancel = true;
                                    return;
                                }
                                // A later query without a subname would replace contactsData with
                                // its own result.
                                if (string.IsNullOrEmpty(queryObj.subname))
                                {
                                    var dbPath = Path.Combine(backupDir.FullName,
                                        BackupStructure.ResolveIOSBackupFolderStructure(iOSVersion.Major,
                                            queryObj.hashname));
                                    // return ends the whole contact thread, so the queries left
                                    // and the Contacts event are skipped too.
                                    if (string.IsNullOrEmpty(queryObj.query) || string.IsNullOrEmpty(dbPath))
                                        return;
                                    // Contacts carry no backup directory or other options, since
                                    // GetContactsInDb only needs the connection and the query.
                                    contactsData = this.GetDataFromQuery(ScanType.Contacts, dbPath, queryObj.query);
                                }
                                else if(queryObj.subname == "contacts_images")
                                {
                                    var dbPath = Path.Combine(backupDir.FullName,
                                        BackupStructure.ResolveIOSBackupFolderStructure(iOSVersion.Major,
                                            queryObj.hashname));
                                    if (string.IsNullOrEmpty(queryObj.query) || string.IsNullOrEmpty(dbPath))
                                        return;
                                    // Changes the Contact objects already in contactsData, so a
                                    // picture set here is seen by every later name lookup.
                                    this.UpdateContactWithPictureFromDb(dbPath, backupDir, outputDir, contactsData, queryObj.query);
                                }
                            }

                            // Contacts are only reported and stored when the user chose them;
                            // otherwise they only serve the lookups for calls and messages.
                            if (isContactItemSelected)
                            {
                                RecoveryLibraryItemsFound?.Invoke(this,
                                    new ItemsExtractedEventArgs(scanId, false, ScanType.Contacts,
                                        contactsData));
                                lstAllRetrievedDataByScanType.Add(new Tuple<ScanType, List<BasicData>>(
                                    ScanType.Contacts, contactsData));
                            }
                        }
                    }
                });

                // A cancel that arrived during the manifest work stops the worker before any
                // thread is started.
                if (_cancelScan)
                {
                    _logger.Info($"Scan {scanId} is going to be cancelled.");
                    _paused = true;
                    e.Cancel = true;
                    return;
                }
                // Start followed straight by Join makes the contact read finish before the other
                // threads are built, so they all see the final contactsData.
                _threadContact.Start();
                _threadContact.Join();

                //// Start threads
                tProcess = new List<Tuple<ScanType, Thread>>(allDeletedData.Length);


                // The foreach variable is new for each pass, so each thread's closure sees its own
                // type.
                foreach (var type in allDeletedData)
                    tProcess.Add(new Tuple<ScanType, Thread>(type, new Thread(() =>
                  {
                      // Output folders are created first; if one cannot be created, that type's
                      // thread ends without a query, and the type later only gets a Completed
                      // status.
                      if (type == ScanType.Photo || type == ScanType.Video)
                      {
                          if (!DCIMHelper.CreatePhotoVideoFolder(outputDir.FullName, type)) return;
                      }
                      else if (type == ScanType.Messages || type == ScanType.WhatsApp)
                      {
                          // WhatsApp also needs a profile picture folder, created before the
                          // attachment folder; its result is not checked.
                          if (type == ScanType.WhatsApp)
                          {
                              ContactProfilePictureHelper.CreateWhatsAppContactProfilePicturesFolder(outputDir.FullName);
                          }
                          if (!MessageAttachementHelper.CreateMessageAttachementsFolder(outputDir.FullName, type)) return;
                      }
                      // A cancel that comes in after the folders are created stops this thread
                      // before any query runs.
                      if (_cancelScan)
                      {
                          _logger.Info($"Scan {scanId} ({CurrentType}) going to be cancelled.");
                          _paused = true;
                          e.Cancel = true;
                          return;
                      }

                      // Viber queries are keyed by the app version read from the backup, with
                      // "9.4" used for cloud backups or when the lookup returns null; Result
                      // blocks this thread until the lookup ends.
                      var currentviberappversion = type == ScanType.Viber && backupSource != BackupSource.FromCloud ? (_appleApplicationUtils.GetViberApplicationVersion(backupDir).Result ?? "9.4") : "9.4";
                      // The other types use the device OS version as the query key.
                      var queryObjs = QueryData.Deserialize(
                          GetQueryForScanType(type,
                              type == ScanType.Viber ? currentviberappversion : deviceOsVersion));
                      foreach (var queryObj in queryObjs)
                      {
                          // An empty hash name ends the thread, so the queries after it are
                          // skipped too.
                          if (string.IsNullOrEmpty(queryObj.hashname))
                              return;
                          // Maps the hash name to its path inside the backup; the layout depends
                          // on the iOS major version.
                          var dbPath = Path.Combine(backupDir.FullName,
                              BackupStructure.ResolveIOSBackupFolderStructure(iOSVersion.Major, queryObj.hashname));
                          if (string.IsNullOrEmpty(queryObj.query) || string.IsNullOrEmpty(dbPath)) return;
                          var query_name = queryObj.subname;
                          try
                          {
                              _logger.Info($"Check if database {dbPath} is a valid db file and if we can gain access to it.");
                              // A missing database file is logged in the catch below and ends this
                              // thread.
                              if (!File.Exists(dbPath))
                                  throw new Exception("Database file does not exist " + dbPath);


                              // For media, the header check runs under _lockObject and an
                              // unreadable file is only logged. For other types, a failed check
                              // raises DataBaseIsCorruptedOrNotReadable. In both cases the query
                              // still runs.
                              if (type == ScanType.Photo || type == ScanType.Video)
                              {
                                  lock (_lockObject)
                                  {
                                      _logger.Info($"Thread is processing {type} and wants to get access to the db file {dbPath}");
                                      if (!IsDatabaseReadable(dbPath))
                                      {
                                          _logger.Info($"Database not readable or corrupted {dbPath}");
                                      }
                                  }
                                  _logger.Info($"Can now process with some extra logic to check if we can gain access to the db... {type}");
                              }
                              else if (!IsDatabaseReadable(dbPath))
                              {
                                  _logger.Info($"Database not readable or corrupted {dbPath}");
                                  // The event reports the problem but does not stop the query that
                                  // follows.
                                  DataBaseIsCorruptedOrNotReadable?.Invoke(this, new DatabaseUnreadableEventArgs(type, _backupSource, "IsDatabaseReadable() returned false"));
                              }
                          }
                          catch (Exception ex)
                          {
                              // An exception from the existence or header check ends this type's
                              // thread without reporting data.
                              _logger.Warn($"Check access for database {dbPath} failed !");
                              _logger.ErrorException(ex.Message, ex);
                              return;
                          }

                          // Each thread gets its own copy of the contacts list; the Contact
                          // objects inside are shared.
                          List<BasicData> lstQueryData = GetDataFromQuery(type, dbPath, queryObj.query, backupDir, outputDir,
                              deviceOsVersion, contactsData.ToList(), query_name, manifestdbdata);
                          // A cancel during the query stops this thread before its results are
                          // stored or published.
                          if (_cancelScan)
                          {
                              _logger.Info($"Scan {scanId} ({CurrentType}) going to be cancelled.");
                              _paused = true;
                              e.Cancel = true;
                              return;
                          }
                          // Pausing holds back publishing; the native library was already paused
                          // by PauseScan.
                          while (_paused)
                          {
                              Thread.Sleep(500);
                          }
                          // The first query result for a type is stored and raised unchanged.
                          // Repeat queries for the same type take the merge branch below. The
                          // threads of several types store their results one at a time.
                          lock (lstAllRetrievedDataByScanType)
                          if (!lstAllRetrievedDataByScanType.Any(x => x.Item1 == type))
                          {
                              // The first result for a type is stored and published as it is,
                              // keeping the reader's ids.
                              lstAllRetrievedDataByScanType.Add(
                                  new Tuple<ScanType, List<BasicData>>(type, lstQueryData));
                              _logger.Info($"Refreshing UI with {lstQueryData.Count} existing data for scantype : {type}");
                              RecoveryLibraryItemsFound?.Invoke(this,
                                  new ItemsExtractedEventArgs(scanId, false, type, lstQueryData));
                              _logger.Info($"Refresh UI done for scantype : {type}");


                              // HEIC attachments of retrieved messages are converted in the
                              // background, up to four at once, after the messages have already
                              // been published.
                              if (type == ScanType.Messages && lstQueryData.Count > 0)
                              {
                                  //Process HEIC attachement and update
                                  List<Message> heicConvertProcessList = lstQueryData.Cast<Message>().Where(x => x.FirstAttachment != null && HEicConverter.IsHEIC(x.FirstAttachment.Path)).ToList();
                                  // Runs once per HEIC message index; a cancel skips the
                                  // conversion for that index.
                                  Action<int> action = i =>
                                  {
                                      if (_cancelScan)
                                      {
                                          _logger.Info($"Scan {scanId} ({CurrentType}) going to be cancelled.");
                                          _paused = true;
                                          e.Cancel = true;
                                          Interlocked.Add(ref heicConversionProcess, 0);
                                          return;
                                      }
                                      try
                                      {
                                          // The clone is what the event carries, so subscribers do
                                          // not get the object held in the stored list.
                                          Message copy = heicConvertProcessList[i].DeepClone(heicConvertProcessList[i]) as Message;
                                          _logger.Info($"Converting HEIC for sms attachment {copy.FirstAttachment.Path}");
                                          var result = ProcessHEICToJPGConversion(copy.FirstAttachment.Path);
                                          // ProcessHEICToJPGConversion returns its input path on
                                          // failure, so a different path means a thumbnail was
                                          // made.
                                          if (result != copy.FirstAttachment.Path)
                                          {
                                              _logger.Info("HEIC => JPG Conversion done!");
                                              _logger.Info($"Updating message id {copy.Id} with newly converted attachment : {result}");
                                              // The new thumbnail path is set on both the stored
                                              // message and the clone, so the final write also
                                              // carries it.
                                              heicConvertProcessList[i].FirstAttachment.ThumbnailPath = copy.FirstAttachment.ThumbnailPath = result;
                                              RecoveryLibraryAttachmentUpdated?.Invoke(this, copy);
                                          }
                                          else
                                          {
                                              _logger.Warn("HEIC conversion failed for " + copy.FirstAttachment.Path);
                                          }
                                      }
                                      catch (Exception exp)
                                      {
                                          _logger.ErrorException("Exception occured in HEIC conversion function",
                                              exp);
                                      }
                                      // Decremented after each conversion that ran, whether it
                                      // worked or not.
                                      Interlocked.Decrement(ref heicConversionProcess);
                                  };

                                  // The counter is set before the task starts, so
                                  // RunWorkerCompleted cannot see zero while conversions are still
                                  // queued.
                                  heicConversionProcess = heicConvertProcessList.Count;
                                  // Task.Run is not awaited; the only link back to the worker is
                                  // the heicConversionProcess counter.
                                  Task.Run(() => Parallel.For(0, heicConvertProcessList.Count,
                                      new ParallelOptions { MaxDegreeOfParallelism = 4 }, action));
                              }
                          }
                          else
                          {
                              // A repeat query for a type already stored is merged: its items are
                              // renumbered, added after the existing ones, and the whole list is
                              // published again.
                              var tlist = new List<BasicData>();
                              // The last entry for this type gives the highest id used so far.
                              var currentList = lstAllRetrievedDataByScanType.Last(x => x.Item1 == type).Item2;
                              if (currentList != null && currentList.Count > 0)
                              {

                                  // For example, with a max id of 41, three new items get 42, 43
                                  // and 44.
                                  var maxId = currentList.Max(x => x.Id);
                                  lstQueryData.ForEach(x => { x.Id = ++maxId; });
                              }
                              else
                              {
                                  // With no existing items, numbering starts at 1, not 0 as in the
                                  // readers.
                                  var newId = 0;
                                  lstQueryData.ForEach(x => { x.Id = ++newId; });
                              }

                              // All entries for the type are gathered, though the replace step
                              // below keeps only one entry per type.
                              var existinglist = lstAllRetrievedDataByScanType.Where(x => x.Item1 == type).ToList();
                              foreach (var scantypelist in existinglist)
                              {
                                  tlist.AddRange(scantypelist.Item2);
                              }
                              tlist.AddRange(lstQueryData);

                              // The old entry is removed and the merged list is added at the end,
                              // so the type moves to the end of the list.
                              var index = lstAllRetrievedDataByScanType.IndexOf(lstAllRetrievedDataByScanType.First(x => x.Item1 == type));
                              lstAllRetrievedDataByScanType.Remove(lstAllRetrievedDataByScanType[index]);
                              lstAllRetrievedDataByScanType.Add(
                                  new Tuple<ScanType, List<BasicData>>(type, tlist));
                              // The event sends the whole merged list, not just the new rows, so
                              // subscribers get the full set for the type.
                              _logger.Info($"Refreshing UI with {lstQueryData.Count} existing data for scantype : {type}");
                              RecoveryLibraryItemsFound?.Invoke(this,
                              new ItemsExtractedEventArgs(scanId, false, type, tlist));
                              _logger.Info($"Refresh UI done for scantype : {type}");
                          }
                      }
                  })));

                // Checked again before any per-type thread starts.
                if (_cancelScan)
                {
                    _logger.Info($"Scan {scanId} ({CurrentType}) going to be cancelled.");
                    _paused = true;
                    e.Cancel = true;
                    return;
                }
                // All per-type threads start before any Join, so the database reads run in
                // parallel.
                tProcess.ForEach(x =>
                {
                    try
                    {
                        x.Item2.Start();
                    }
                    catch (ThreadAbortException)
                    {
                    }
                });
                // The recovery loop only starts once every query thread has ended.
                tProcess.ForEach(x =>
                {
                    try
                    {
                        x.Item2.Join();
                    }
                    catch (ThreadAbortException)
                    {
                    }
                });

                // Native recovery runs one type at a time, in the order of the selected types.
                foreach (var _scanType in scanType)
                {
                    _logger.Info($"Recovery is about to start : {_scanType}");

                    if (_cancelScan)
                    {
                        _logger.Info($"Scan {scanId} is going to be cancelled.");
                        _paused = true;
                        e.Cancel = true;
                        return;
                    }
                    // A type whose thread stored nothing gets only the Completed status in the
                    // else branch.
                    if (lstAllRetrievedDataByScanType.Any(x => x.Item1 == _scanType))
                    {
                        // A copy of the stored list; recovered items are appended to it, and it
                        // replaces the stored entry.
                        var items = lstAllRetrievedDataByScanType.First(x => x.Item1 == _scanType).Item2.ToList();
                        // Photo and Video get no native recovery; they are marked complete
                        // straight away.
                        if (_scanType == ScanType.Video || _scanType == ScanType.Photo)
                        {
                            _logger.Info($"No Recovery executed for this datatype : {_scanType}");

                            RecoveryLibraryScanStatusChanged?.Invoke(this,
                                new ScanStatusChangedEventArgs(scanId, RecoveryProgress.Completed, 100, _scanType,
                                    DeviceOS.UnknownOS, false));

                            // Moving the entry to the end makes the final write follow the order
                            // in which types finished.
                            var index = lstAllRetrievedDataByScanType.FindIndex(x => x.Item1 == _scanType);
                            lstAllRetrievedDataByScanType.RemoveAt(index); // Move to end.
                            lstAllRetrievedDataByScanType.Add(new Tuple<ScanType, List<BasicData>>(_scanType, items)); // Move to end.

                        }
                        else
                        {
                            _logger.Info($"Entering Recovery library function Recover() for datatype {_scanType}");
                            // Recover runs on the serial thread, the same one used for init.
                            sThread.Execute(() =>
                            {
                                Recover(_scanType);
                            });
                            _logger.Info($"Exit Recovery library function Recover() for datatype {_scanType}");
                            // A native Recover failure cancels the whole scan, not just this type.
                            if (_processRecoverFailed)
                            {
                                _logger.Info($"Call to Recovery library function Recover() crashed for datatype {_scanType}");
                                RecoveryWrapperRecoverFailed?.Invoke(this,
                                    new RecoveryWrapperRunFailedEventArgs(_scanType, modelName, deviceOsVersion, "Call to Recovery library function Recover() crashed"));
                                _cancelScan = true;
                            }

                            if (_cancelScan)
                            {
                                _logger.Info($"Scan {scanId} is going to be cancelled.");
                                _paused = true;
                                e.Cancel = true;
                                // The native library is stopped on each cancel path inside the
                                // recovery loop.
                                Wrapper.Stop(deviceOs);
                                return;
                            }
                            _logger.Info($"Entering Recovery library function GetData() for datatype {_scanType}");
                            // GetData runs on the worker thread itself, after Recover for the same
                            // type has returned.
                            var data = GetData();
                            _logger.Info($"Exit Recovery library function GetData() for datatype {_scanType}");
                            // A GetData failure is handled like a Recover failure: the event is
                            // raised and the scan is cancelled.
                            if (_processGetDataFailed)
                            {
                                _logger.Info($"Call to Recovery library function GetData() crashed for datatype {_scanType}");
                                RecoveryWrapperGetDataFailed?.Invoke(this,
                                    new RecoveryWrapperRunFailedEventArgs(_scanType, modelName, deviceOsVersion, "Call to Recovery library function GetData() crashed"));
                                _cancelScan = true;
                            }
                            if (_cancelScan)
                            {
                                _logger.Info($"Scan {scanId} is going to be cancelled.");
                                _paused = true;
                                e.Cancel = true;
                                Wrapper.Stop(deviceOs);
                                return;
                            }
                            try
                            {
                                _logger.Info($"Entering json Parsing function for datatype {_scanType}");
                                List<BasicData> lstRecovered = new List<BasicData>();
                                try
                                {
                                    // A parsing error leaves lstRecovered empty, so the type still
                                    // completes with no deleted items.
                                    lstRecovered = ParseRecoveredData(_scanType, data, items, contactsData);
                                }
                                catch (Exception exFromRecovery)
                                {
                                    _logger.Warn($"json Parsing failed for datatype {_scanType}");
                                    _logger.ErrorException(exFromRecovery.Message, exFromRecovery);
                                    // Only parsing failures raise this event; the scan then goes
                                    // on to filtering with an empty list.
                                    RecoveryParsingDataFailed?.Invoke(this,
                                        new RecoveryWrapperRunFailedEventArgs(_scanType, modelName, deviceOsVersion, exFromRecovery.Message));
                                }
                                finally
                                {
                                    _logger.Info($"Exit json Parsing function for datatype {_scanType}");
                                }


                                //Filtering removing already retrieved data
                                _logger.Info($"Entering filtering function for datatype {_scanType}");
                                // Compared with the stored retrieved list, which holds the same
                                // items as the items copy before the recovered ones are added.
                                var filtered = DoFiltering(_scanType, lstRecovered,
                                    lstAllRetrievedDataByScanType.First(x => x.Item1 == _scanType).Item2);
                                _logger.Info($"Exit filtering function for datatype {_scanType}");
                                _logger.Info(
                                    $"Recovery success, {filtered?.Count} deleted record(s) has/have been recovered for following scantype : {_scanType}");
                                if (_cancelScan)
                                {
                                    _logger.Info($"Scan {scanId} is going to be cancelled.");
                                    _paused = true;
                                    e.Cancel = true;
                                    Wrapper.Stop(deviceOs);
                                    // break leaves the loop without publishing this type; e.Cancel
                                    // and _cancelScan send RunWorkerCompleted down the cancel
                                    // branch.
                                    break;
                                }
                                // Waits for ResumeScan before the deleted items are published.
                                while (_paused)
                                {
                                    Thread.Sleep(500);
                                }
                                _logger.Info($"Refreshing UI with {filtered.Count} deleted data for scantype : {_scanType}");
                                RecoveryLibraryItemsFound?.Invoke(this,
                                    new ItemsExtractedEventArgs(scanId, true, _scanType, filtered));
                                _logger.Info($"Refresh UI done for deleted data for scantype : {_scanType}");

                                // The final list for the type is the retrieved items followed by
                                // the filtered recovered ones.
                                items.AddRange(filtered);
                                // The merged list replaces the stored entry and moves to the end,
                                // as for Photo and Video.
                                var index = lstAllRetrievedDataByScanType.FindIndex(x => x.Item1 == _scanType);
                                lstAllRetrievedDataByScanType.RemoveAt(index); // Move to end.
                                lstAllRetrievedDataByScanType.Add(new Tuple<ScanType, List<BasicData>>(_scanType, items)); // Move to end.
                                _logger.Info($"Sending Completed signal to UI for scantype : {_scanType}");
                                // Completed is raised only after the deleted items have been
                                // published.
                                RecoveryLibraryScanStatusChanged?.Invoke(this,
                                    new ScanStatusChangedEventArgs(scanId, RecoveryProgress.Completed, 100, _scanType,
                                        DeviceOS.UnknownOS, false));
                                _logger.Info($"We are all done for scantype : {_scanType} :)");
                            }
                            catch (Exception ex)
                            {
                                _logger.ErrorException(ex.Message, ex);
                            }
                        }
                    }
                    else
                    {
                        // Types with no retrieved entry, for example because their thread ended
                        // early, are reported as complete with nothing recovered.
                        RecoveryLibraryScanStatusChanged?.Invoke(this,
                            new ScanStatusChangedEventArgs(scanId, RecoveryProgress.Completed, 100, _scanType,
                                DeviceOS.UnknownOS, false));
                    }
                }
            };
            // Runs once the worker has ended. On cancel, it aborts the threads, saves the results
            // only if StopScan was called, and reports Canceled. Otherwise it waits for the HEIC
            // conversions, writes every entry and reports Finished.
            bw.RunWorkerCompleted += (s, e) =>
            {
                // The serial thread is released first, since no native call follows.
                sThread.Destroy();
                // _cancelScan, not e.Cancelled, chooses the branch, so a failure that cancelled
                // the scan is handled like a user cancel.
                if (_cancelScan)
                {
                    try
                    {
                        // Threads that have already ended are not affected by Abort.
                        _threadContact?.Abort();
                        foreach (var thread in tProcess)
                        {
                            thread.Item2.Abort();
                        }
                    }
                    catch (ThreadAbortException abortException)
                    {
                        _logger.Info("Thread aborted, exception caught :" + abortException.Message);
                    }
                    // Only a stop keeps the partial results; a plain cancel throws them away.
                    if (_stopScan)
                    {
                        try
                        {
                            foreach (var itemByScanType in lstAllRetrievedDataByScanType)
                            {
                                _logger.Info(
                                    $"Saving scan result with {itemByScanType.Item2.Count} both retrieved/deleted data for scantype : {itemByScanType.Item1}");
                                WriteDataTypeItems?.Invoke(this,
                                    new ItemsExtractedEventArgs(scanId, false, itemByScanType.Item1,
                                        itemByScanType.Item2));
                                _logger.Info(
                                    $"Saving scan result done for scantype : {itemByScanType.Item1}");
                            }
                        }
                        catch (Exception exx)
                        {
                            _logger.ErrorException(exx.Message, exx);
                        }
                    }
                    // Cleared so that no loop still waiting on the flag stays blocked after
                    // cancellation.
                    _paused = false;
                    _logger.Info($"Scan {scanId} canceled.");
                    // _cancelScan is true in this branch, so the status sent is Canceled with 0
                    // progress.
                    RecoveryLibraryScanStatusChanged?.Invoke(this,
                        new ScanStatusChangedEventArgs(scanId,
                            _cancelScan ? RecoveryProgress.Canceled : RecoveryProgress.Failed, 0,
                            null, DeviceOS.UnknownOS, false));
                }
                else
                {
                    // Spins with no sleep until every HEIC conversion has decremented the counter.
                    while (heicConversionProcess != 0)
                    {
                        //Wait until HEIC process complete!
                    }
                    try
                    {
                        // One write event per type, in the order the types finished.
                        foreach (var itemByScanType in lstAllRetrievedDataByScanType)
                        {
                            _logger.Info(
                                $"Saving scan result with {itemByScanType.Item2.Count} both retrieved/deleted data for scantype : {itemByScanType.Item1}");
                            WriteDataTypeItems?.Invoke(this,
                                new ItemsExtractedEventArgs(scanId, false, itemByScanType.Item1,
                                    itemByScanType.Item2));
                            _logger.Info(
                                $"Saving scan result done for scantype : {itemByScanType.Item1}");
                        }
                    }
                    catch (Exception ex)
                    {
                        _logger.ErrorException(ex.Message, ex);
                    }

                    _logger.Info($"Scan {scanId} finished successfuly.");
                    // Finished is raised even when some types failed or were skipped along the
                    // way.
                    RecoveryLibraryScanStatusChanged?.Invoke(this,
                        new ScanStatusChangedEventArgs(scanId, RecoveryProgress.Finished, 100, null,
                            DeviceOS.UnknownOS, false));

                }
                // The last event of every scan, raised after the status event in both branches.
                RecoveryWrapperRunWorkerCompleted?.Invoke(this, null);
            };
            // Starts the worker and returns; everything after init happens on the worker and its
            // threads.
            bw.RunWorkerAsync();

        }
        #endregion

        /// <summary>
        /// Tells whether a file starts with the ASCII text "SQLite format", the opening of the
        /// SQLite header. It opens the file read-only and reads the first 13 bytes. An error while
        /// opening or reading is logged and gives false.
        /// </summary>
        private bool IsDatabaseReadable(string databaseFilePath)
        {
            // Only the 13 ASCII bytes are compared, not the rest of the 16-byte header.
            var data = Encoding.ASCII.GetBytes("SQLite format");
            var header = new byte[data.Length];
            try
            {
                using (FileStream fs = File.OpenRead(databaseFilePath))
                {
                    // A file shorter than 13 bytes leaves the tail of the buffer zeroed, so the
                    // comparison fails.
                    fs.Read(header, 0, header.Length);
                }
                // Any difference in these bytes, such as an encrypted or empty file, gives false.
                return header.SequenceEqual(data);
            }
            catch (Exception e)
            {
                _logger.Warn($"Check access for database {databaseFilePath} failed !");
                _logger.ErrorException(e.Message, e);
            }
            return false;
        }

        /// <summary>
        /// Converts a HEIC file to JPEG and makes a 320×240 thumbnail from it. It returns the
        /// thumbnail path on success and the input path otherwise, and callers compare the two to
        /// detect success.
        /// </summary>
        private static string ProcessHEICToJPGConversion(string filepath)
        {
            var extension = Path.GetExtension(filepath);
            var filename = filepath.Substring(0, filepath.Length - extension.Length);
            // Path.Combine returns its second argument when that is rooted, so for an absolute
            // input like "C:\out\IMG_1.HEIC" the JPEG is "C:\out\IMG_1.jpg".
            var outputfile = Path.Combine(filepath, filename + ".jpg");
            var resulttojpg = HEicConverter.ConvertToJPG(filepath, outputfile);
            if (resulttojpg)
            {
                var thumbnailoutputfile = Path.Combine(filename + "_thumbnail.jpg");
                // The thumbnail is named after the source, for example
                // "C:\out\IMG_1_thumbnail.jpg", and is made from the converted JPEG.
                var resultResize = HEicConverter.CreateThumbnailFromJPG(outputfile, thumbnailoutputfile, 320, 240);
                if (resultResize)
                {
                    return thumbnailoutputfile;
                }
            }
            // Returned when either the conversion or the resize fails, even if the JPEG was
            // already written.
            return filepath;
        }
    }
    #endregion
}
