using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ED.Shared.Data;
using ED.Shared.Data.Interfaces;
using Ninject.Extensions.Logging;
using ZALNETRO.Enums;
using ZALNETRO.Enums.RecoveryLibWrapper;
using ZALNETRO.RecoveryLib;
using ZALNETRO.RecoveryLib.Data;

namespace ZALNETRO.ExportLib
{
    /// <summary>
    /// Reads the items of a saved scan through IRecoveryDataProvider and writes them into the
    /// chosen folder: one file per data type (Contacts.csv, Messages.xml, ...), media and
    /// attachments copied into a sub-folder. Pause holds the running call before its next item.
    /// </summary>
    public class ExportDataProvider : IExportDataProvider
    {
        private readonly ILogger _logger;
        private readonly IRecoveryDataProvider _recoveryDataProvider;
        private readonly ManualResetEventSlim _running = new ManualResetEventSlim(true);

        public event EventHandler<ExportProgressUpdatedEventArgs> ExportProgressUpdated;

        public ExportDataProvider(ILogger logger, IRecoveryDataProvider recoveryDataProvider)
        {
            _logger = logger;
            _recoveryDataProvider = recoveryDataProvider;
        }

        public void Pause() => _running.Reset();

        public void Resume() => _running.Set();

        public async Task ExportPhotos(ScanDescription scanDescription, long[] ids, ExportFormatType exportType, DirectoryInfo directory, CancellationToken cancellationToken) =>
            await CopyFiles((await _recoveryDataProvider.GetPhotosAsync(scanDescription, ids)).Select(p => Tuple.Create(p.Id, p.Path)).ToList(), directory, "Photos", cancellationToken);

        public async Task ExportVideos(ScanDescription scanDescription, long[] ids, ExportFormatType exportType, DirectoryInfo directory, CancellationToken cancellationToken) =>
            await CopyFiles((await _recoveryDataProvider.GetVideosAsync(scanDescription, ids)).Select(v => Tuple.Create(v.Id, v.Path)).ToList(), directory, "Videos", cancellationToken);

        public async Task ExportAttachments(Type attachmentType, ScanDescription scanDescription, long[] ids, ExportFormatType exportType, DirectoryInfo directory, CancellationToken cancellationToken) =>
            await CopyFiles((await Messages(scanDescription, attachmentType, ids)).Select(m => Tuple.Create(m.Id, m.FirstAttachment?.Path)).ToList(),
                directory, attachmentType == typeof(WhatsappAttachment) ? "WhatsApp attachments" : "Message attachments", cancellationToken);

        public async Task ExportContacts(ScanDescription scanDescription, long[] ids, ExportFormatType exportType, DirectoryInfo directory, CancellationToken cancellationToken)
        {
            if (exportType != ExportFormatType.Vcf)
            {
                await Export(scanDescription, ScanType.Contacts, ids, exportType, directory, cancellationToken);
                return;
            }
            var contacts = await _recoveryDataProvider.GetContactsAsync(scanDescription, ids);
            var vcards = new StringBuilder();
            await Run(contacts.Count, i => vcards.Append(VCard(contacts[i])),
                () => File.WriteAllText(Path.Combine(directory.FullName, "Contacts.vcf"), vcards.ToString(), new UTF8Encoding(false)), cancellationToken);
        }

        public Task ExportEvents(ScanDescription scanDescription, long[] ids, ExportFormatType exportType, DirectoryInfo directory, CancellationToken cancellationToken) =>
            Export(scanDescription, ScanType.Calendar, ids, exportType, directory, cancellationToken);

        public Task ExportNotes(ScanDescription scanDescription, long[] ids, ExportFormatType exportType, DirectoryInfo directory, CancellationToken cancellationToken) =>
            Export(scanDescription, ScanType.Notes, ids, exportType, directory, cancellationToken);

        public Task ExportBrowserHistoryEntries(ScanDescription scanDescription, long[] ids, ExportFormatType exportType, DirectoryInfo directory, CancellationToken cancellationToken) =>
            Export(scanDescription, ScanType.InternetHistory, ids, exportType, directory, cancellationToken);

        public Task ExportCalls(ScanDescription scanDescription, long[] ids, ExportFormatType exportType, DirectoryInfo directory, CancellationToken cancellationToken) =>
            Export(scanDescription, ScanType.CallHistory, ids, exportType, directory, cancellationToken);

        public Task ExportMessages(ScanDescription scanDescription, long[] ids, ExportFormatType exportType, DirectoryInfo directory, CancellationToken cancellationToken) =>
            Export(scanDescription, ScanType.Messages, ids, exportType, directory, cancellationToken);

        public Task ExportWhatsappConversations(ScanDescription scanDescription, long[] ids, ExportFormatType exportType, DirectoryInfo directory, CancellationToken cancellationToken) =>
            Export(scanDescription, ScanType.WhatsApp, ids, exportType, directory, cancellationToken);

        public Task ExportKikMessages(ScanDescription scanDescription, long[] ids, ExportFormatType exportType, DirectoryInfo directory, CancellationToken cancellationToken) =>
            Export(scanDescription, ScanType.Kik, ids, exportType, directory, cancellationToken);

        public Task ExportViberMessages(ScanDescription scanDescription, long[] ids, ExportFormatType exportType, DirectoryInfo directory, CancellationToken cancellationToken) =>
            Export(scanDescription, ScanType.Viber, ids, exportType, directory, cancellationToken);

        public Task ExportRestrictionCode(string pinCode, ScanDescription scanDescription, ExportFormatType exportType, DirectoryInfo directory, CancellationToken cancellationToken) =>
            Export(RestrictionCodeTable(pinCode), exportType, directory, cancellationToken);

        public async Task<string> ExportDataToPdf(ScanDescription scanDescription, IDictionary<Tuple<ScanType, Type>, long[]> dataIds, DirectoryInfo directory, CancellationToken cancellationToken)
        {
            // Three steps per requested id: read, laid out, written.
            var total = dataIds.Values.Sum(ids => ids.Length);
            var done = 0m;
            var tables = new List<ExportTable>();
            foreach (var pair in dataIds)
            {
                Step(cancellationToken);
                // The print screens send the four-digit passcode as a number, which drops its
                // leading zeros: D4 writes them back, so 123 prints as 0123.
                tables.Add(pair.Key.Item1 == ScanType.RestrictionCode
                    ? RestrictionCodeTable(pair.Value[0].ToString("D4", CultureInfo.InvariantCulture))
                    : await Table(scanDescription, pair.Key.Item1, pair.Key.Item2, pair.Value));
                Report(done += pair.Value.Length);
            }
            var path = Path.Combine(directory.FullName, $"Export_{DateTime.Now:yyyyMMdd_HHmmss}.pdf");
            await Task.Run(() => ExportTable.WritePdf(tables, path, () =>
            {
                Step(cancellationToken);
                Report(done += 1);
            }), cancellationToken);
            _logger.Info($"Pdf written: {path}");
            Report(3 * total);
            return path;
        }

        private async Task Export(ScanDescription scanDescription, ScanType type, long[] ids, ExportFormatType format, DirectoryInfo directory, CancellationToken cancellationToken) =>
            await Export(await Table(scanDescription, type, null, ids), format, directory, cancellationToken);

        private Task Export(ExportTable table, ExportFormatType format, DirectoryInfo directory, CancellationToken cancellationToken)
        {
            if (format == ExportFormatType.Vcf)
            {
                // vCards hold contacts only: in a VCF export of several types the other tables are skipped.
                _logger.Info($"{table.Name} has no VCF form: skipped.");
                return Task.CompletedTask;
            }
            var path = Path.Combine(directory.FullName, table.Name + "." + format.ToString().ToLowerInvariant());
            var done = 0;
            return Task.Run(() =>
            {
                table.Write(format, path, () =>
                {
                    Report(100m * ++done / (table.Rows.Count + 1));
                    Step(cancellationToken);
                });
                Report(100);
            }, cancellationToken);
        }

        /// <summary>Copies each existing file into directory/folder, prefixing the id where the name is taken.</summary>
        private Task CopyFiles(List<Tuple<long, string>> files, DirectoryInfo directory, string folder, CancellationToken cancellationToken)
        {
            var target = directory.CreateSubdirectory(folder);
            return Run(files.Count, i =>
            {
                var source = files[i].Item2;
                if (string.IsNullOrEmpty(source) || !File.Exists(source))
                {
                    _logger.Warn($"Export: file of item {files[i].Item1} not found: {source}");
                    return;
                }
                var name = Path.Combine(target.FullName, Path.GetFileName(source));
                File.Copy(source, File.Exists(name) ? Path.Combine(target.FullName, $"{files[i].Item1}_{Path.GetFileName(source)}") : name, true);
            }, null, cancellationToken);
        }

        private Task Run(int count, Action<int> item, Action finish, CancellationToken cancellationToken) => Task.Run(() =>
        {
            for (var i = 0; i < count; i++)
            {
                Step(cancellationToken);
                item(i);
                Report(100m * (i + 1) / (count + 1));
            }
            finish?.Invoke();
            Report(100);
        }, cancellationToken);

        private void Step(CancellationToken cancellationToken)
        {
            _running.Wait(cancellationToken);
            cancellationToken.ThrowIfCancellationRequested();
        }

        private void Report(decimal progress) => ExportProgressUpdated?.Invoke(this, new ExportProgressUpdatedEventArgs(progress));

        private async Task<List<IMessageDataType>> Messages(ScanDescription scanDescription, Type attachmentType, long[] ids) =>
            attachmentType == typeof(WhatsappAttachment)
                ? (await _recoveryDataProvider.GetWhatsappMessagesAsync(scanDescription, ids)).Cast<IMessageDataType>().ToList()
                : (await _recoveryDataProvider.GetMessagesAsync(scanDescription, ids)).Cast<IMessageDataType>().ToList();

        private async Task<ExportTable> Table(ScanDescription sd, ScanType type, Type attachmentType, long[] ids)
        {
            if (attachmentType != null)
            {
                return Fill(new ExportTable("Attachments", "Attachment", "Conversation", "Date", "File"), await Messages(sd, attachmentType, ids),
                    m => new[] { Text(m.ConversationId), Text(m.DateStamp), Path.GetFileName(m.FirstAttachment?.Path) });
            }
            var messageColumns = new[] { "Conversation", "Date", "Direction", "Name", "Phone", "Text", "Attachment" };
            switch (type)
            {
                case ScanType.Photo:
                    return Fill(new ExportTable("Photos", "Photo", "Name", "Created", "Size"), await _recoveryDataProvider.GetPhotosAsync(sd, ids),
                        p => new[] { p.Name, Text(p.CreatedAt), Text(p.FileSize) });
                case ScanType.Video:
                    return Fill(new ExportTable("Videos", "Video", "Name", "Created", "Size"), await _recoveryDataProvider.GetVideosAsync(sd, ids),
                        v => new[] { v.Name, Text(v.CreatedAt), Text(v.FileSize) });
                case ScanType.Contacts:
                    return Fill(new ExportTable("Contacts", "Contact", "Name", "Company", "Phones", "Emails", "Homepages", "Addresses"), await _recoveryDataProvider.GetContactsAsync(sd, ids),
                        c => new[] { c.Name, c.Company, Join(c.Phones?.Select(p => p.Number)), Join(c.Emails), Join(c.Homepages), Join(c.Addresses?.Select(a => a.CompleteAddress)) });
                case ScanType.Calendar:
                    return Fill(new ExportTable("Events", "Event", "Title", "Location", "Start", "End", "Notes"), await _recoveryDataProvider.GetEventsAsync(sd, ids),
                        e => new[] { e.Title, e.Location, Text(e.StartDate), Text(e.EndDate), e.Notes });
                case ScanType.Notes:
                    return Fill(new ExportTable("Notes", "Note", "Title", "Date", "Text"), await _recoveryDataProvider.GetNotesAsync(sd, ids),
                        n => new[] { n.Title, Text(n.Date), n.Notes });
                case ScanType.InternetHistory:
                    return Fill(new ExportTable("BrowserHistory", "Entry", "Title", "Url", "LastVisited", "TimesVisited"), await _recoveryDataProvider.GetInternetAsync(sd, ids),
                        b => new[] { b.Title, b.Url, Text(b.LastVisitedDate), Text(b.TimesVisited) });
                case ScanType.CallHistory:
                    return Fill(new ExportTable("Calls", "Call", "Name", "Phone", "Date", "Type", "Duration"), await _recoveryDataProvider.GetCallsAsync(sd, ids),
                        c => new[] { c.Name, c.Phone, Text(c.DateTime), c.CallTypeToString(), Text(c.Duration) });
                case ScanType.Messages:
                    return Fill(new ExportTable("Messages", "Message", messageColumns), await _recoveryDataProvider.GetMessagesAsync(sd, ids),
                        m => new[] { Text(m.ConversationId), Text(m.DateStamp), Direction(m.IsOur), m.Name, m.Phone ?? m.Email, m.Text, Path.GetFileName(m.FirstAttachment?.Path) });
                case ScanType.WhatsApp:
                    return Fill(new ExportTable("WhatsApp", "Message", messageColumns), await _recoveryDataProvider.GetWhatsappMessagesAsync(sd, ids),
                        m => new[] { Text(m.ConversationId), Text(m.DateStamp), Direction(m.IsOur), m.PartnerName, m.Phone, m.Text, Path.GetFileName(m.FirstAttachment?.Path) });
                case ScanType.Kik:
                    return Fill(new ExportTable("Kik", "Message", messageColumns), await _recoveryDataProvider.GetKikMessagesAsync(sd, ids),
                        m => new[] { Text(m.ConversationId), Text(m.DateStamp), Direction(m.IsOur), m.Name, null, m.Text, Path.GetFileName(m.FirstAttachment) });
                case ScanType.Viber:
                    return Fill(new ExportTable("Viber", "Message", messageColumns), await _recoveryDataProvider.GetViberMessagesAsync(sd, ids),
                        m => new[] { m.ChatName ?? Text(m.ConversationId), Text(m.DateStamp), Direction(m.IsOur), m.Name, m.Phone, m.Text, Path.GetFileName(m.FirstAttachment) });
                default:
                    throw new NotSupportedException($"No export for {type}.");
            }
        }

        private static ExportTable RestrictionCodeTable(string pinCode) =>
            Fill(new ExportTable("RestrictionCode", "RestrictionCode", "Passcode"), new[] { pinCode }, p => new[] { p });

        private static ExportTable Fill<T>(ExportTable table, IEnumerable<T> items, Func<T, string[]> row)
        {
            table.Rows.AddRange(items.Select(row));
            return table;
        }

        private static string Text(object value) =>
            value is DateTime date ? date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture);

        private static string Join(IEnumerable<string> values) => values == null ? "" : string.Join("; ", values.Where(v => !string.IsNullOrEmpty(v)));

        private static string Direction(bool isOur) => isOur ? "Sent" : "Received";

        private static string VCard(Contact contact)
        {
            string Esc(string s) => (s ?? "").Replace("\\", "\\\\").Replace(";", "\\;").Replace(",", "\\,").Replace("\r\n", "\\n").Replace("\n", "\\n");
            var card = new StringBuilder("BEGIN:VCARD\r\nVERSION:3.0\r\n");
            card.Append($"N:;{Esc(contact.Name)};;;\r\nFN:{Esc(contact.Name)}\r\n");
            if (!string.IsNullOrEmpty(contact.Company)) card.Append($"ORG:{Esc(contact.Company)}\r\n");
            foreach (var phone in contact.Phones ?? new List<Phone>()) card.Append($"TEL:{Esc(phone.Number)}\r\n");
            foreach (var email in contact.Emails ?? new List<string>()) card.Append($"EMAIL:{Esc(email)}\r\n");
            foreach (var url in contact.Homepages ?? new List<string>()) card.Append($"URL:{Esc(url)}\r\n");
            foreach (var a in contact.Addresses ?? new List<Address>()) card.Append($"ADR:;;{Esc(a.Street)};{Esc(a.City)};;{Esc(a.PostCode)};{Esc(a.Country)}\r\n");
            return card.Append("END:VCARD\r\n").ToString();
        }
    }
}
