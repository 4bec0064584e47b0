using System;
using System.Collections.Generic;
using ZALNETRO.Apple.Common.Utils;
using ZALNETRO.Enums.RecoveryLibWrapper;

namespace ZALNETRO.Apple.Icloud
{
    /// <summary>
    /// Name in an iOS backup of a database downloaded from iCloud: SHA1 of "domain-relative path".
    /// </summary>
    public static class DeviceDatabaseFileHashnameUtils
    {
        private static readonly Dictionary<ScanType, string> Files = new Dictionary<ScanType, string>
        {
            { ScanType.Messages, "HomeDomain-Library/SMS/sms.db" },
            { ScanType.Contacts, "HomeDomain-Library/AddressBook/AddressBook.sqlitedb" },
            { ScanType.Calendar, "HomeDomain-Library/Calendar/Calendar.sqlitedb" },
            { ScanType.CallHistory, "HomeDomain-Library/CallHistoryDB/CallHistory.storedata" },
            { ScanType.Notes, "HomeDomain-Library/Notes/notes.sqlite" },
            { ScanType.WhatsApp, "AppDomainGroup-group.net.whatsapp.WhatsApp.shared-ChatStorage.sqlite" },
        };

        /// <summary>False (hashName null) for a type without a known database file.</summary>
        public static bool LookupDatabaseName(ScanType type, Version iosVersion, out string hashName)
        {
            hashName = Files.TryGetValue(type, out var file) ? Sha1Utils.SHA1HashStringForUTF8String(file) : null;
            return hashName != null;
        }
    }
}
