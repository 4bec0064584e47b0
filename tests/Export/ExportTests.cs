using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using ClosedXML.Excel;
using ED.Shared.Data;
using Ninject.Extensions.Logging.Log4net;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;
using ZALNETRO.Enums;
using ZALNETRO.Enums.RecoveryLibWrapper;
using ZALNETRO.ExportLib;
using ZALNETRO.RecoveryLib;
using ZALNETRO.RecoveryLib.Data;

namespace Tests.Export
{
    /// <summary>Exports from a scan saved through the engine's RecoveryDataProvider.</summary>
    public class ExportTests : IDisposable
    {
        private readonly DirectoryInfo _root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "export-" + Guid.NewGuid()));
        private readonly DirectoryInfo _out;
        private readonly ScanDescription _scan = new ScanDescription { ScanId = Guid.NewGuid() };
        private readonly ExportDataProvider _export;
        private readonly List<decimal> _progress = new List<decimal>();

        public ExportTests()
        {
            var data = new RecoveryDataProvider(new Log4NetLogger(typeof(ExportTests)));
            data.Init(_root);
            var anna = new Contact(1, 0, "Anna", null, "Smith", "Acme");
            anna.Phones.Add(new Phone(1, "+44 20 7946 0001", null, 1));
            anna.Emails.Add("anna@example.org");
            var bob = new Contact(2, 0, "Bob", null, "Jones", null);
            bob.Phones.Add(new Phone(2, "555-0102", null, 2));
            Assert.True(data.EncryptAndWriteSerializedFile(_scan, ScanType.Contacts, new List<Contact> { anna, bob, new Contact(3, 0, "Carl", null, null, null) }).Result);
            Assert.True(data.EncryptAndWriteSerializedFile(_scan, ScanType.Messages, new List<Message>
            {
                new Message(10, 0, "u1", "Hello there", "555-0102", true, "2020-03-01 10:00:00", 0, 7, 1, null, "Bob Jones", null, null),
                new Message(11, 0, "u2", "See you, <Bob> & co", "555-0102", true, "2020-03-01 10:05:00", 1, 7, 1, null, null, null, null),
                new Message(12, 0, "u3", "Not exported", "555-0199", false, "2020-03-02 09:00:00", 0, 8, 2, null, null, null, null),
            }).Result);
            _out = _root.CreateSubdirectory("out");
            _export = new ExportDataProvider(new Log4NetLogger(typeof(ExportTests)), data);
            _export.ExportProgressUpdated += (s, e) => { lock (_progress) _progress.Add(e.Progress); };
        }

        public void Dispose() => _root.Delete(true);

        [Fact]
        public async Task ContactsToCsvVcfAndXlsx()
        {
            await _export.ExportContacts(_scan, new long[] { 1, 2 }, ExportFormatType.Csv, _out, CancellationToken.None);
            var csv = File.ReadAllLines(Path.Combine(_out.FullName, "Contacts.csv"));
            Assert.Equal(new[] { "Name,Company,Phones,Emails,Homepages,Addresses", "Anna Smith,Acme,+44 20 7946 0001,anna@example.org,,", "Bob Jones,,555-0102,,," }, csv);
            Assert.Equal(100, _progress.Last());
            Assert.Equal(_progress.OrderBy(p => p), _progress);

            await _export.ExportContacts(_scan, new long[] { 2, 3 }, ExportFormatType.Vcf, _out, CancellationToken.None);
            var vcf = File.ReadAllText(Path.Combine(_out.FullName, "Contacts.vcf"));
            Assert.Equal(2, Regex.Matches(vcf, "BEGIN:VCARD\r\nVERSION:3.0\r\n").Count);
            Assert.Contains("FN:Bob Jones\r\nTEL:555-0102\r\nEND:VCARD", vcf);
            Assert.Contains("FN:Carl\r\n", vcf);
            Assert.DoesNotContain("Anna", vcf);

            await _export.ExportContacts(_scan, new long[] { 1 }, ExportFormatType.Xlsx, _out, CancellationToken.None);
            using (var book = new XLWorkbook(Path.Combine(_out.FullName, "Contacts.xlsx")))
            {
                Assert.Equal("Anna Smith", book.Worksheet("Contacts").Cell(2, 1).GetString());
                Assert.True(book.Worksheet("Contacts").Cell(3, 1).IsEmpty());
            }
        }

        [Fact]
        public async Task MessagesToXml()
        {
            await _export.ExportMessages(_scan, new long[] { 10, 11 }, ExportFormatType.Xml, _out, CancellationToken.None);
            var messages = XDocument.Load(Path.Combine(_out.FullName, "Messages.xml")).Root.Elements("Message").ToList();
            Assert.Equal(new[] { "Hello there", "See you, <Bob> & co" }, messages.Select(m => m.Element("Text").Value));
            Assert.Equal(new[] { "Received", "Sent" }, messages.Select(m => m.Element("Direction").Value));
            Assert.Equal("2020-03-01 10:00:00", messages[0].Element("Date").Value);
            Assert.Equal("Bob Jones", messages[0].Element("Name").Value);
            Assert.Equal(100, _progress.Last());
        }

        [Fact]
        public async Task PdfOfTwoTypes()
        {
            var path = await _export.ExportDataToPdf(_scan, new Dictionary<Tuple<ScanType, Type>, long[]>
            {
                { Tuple.Create(ScanType.Contacts, (Type)null), new long[] { 1, 2 } },
                { Tuple.Create(ScanType.Messages, (Type)null), new long[] { 10 } },
            }, _out, CancellationToken.None);

            Assert.Equal(_out.FullName, Path.GetDirectoryName(path));
            var text = PdfText(path);
            foreach (var line in new[] { "Contacts", "Name: Anna Smith", "Phones: 555-0102", "Messages", "Text: Hello there" })
            {
                Assert.Contains(line, text);
            }
            Assert.DoesNotContain("Not exported", text);
            // Three steps per item, as the print screen divides by.
            Assert.Equal(9, _progress.Last());
        }

        [Fact]
        public async Task PdfRestrictionPasscodeKeepsItsLeadingZero()
        {
            // The print screens send the passcode through long.Parse.
            var path = await _export.ExportDataToPdf(_scan, new Dictionary<Tuple<ScanType, Type>, long[]>
            {
                { Tuple.Create(ScanType.RestrictionCode, (Type)null), new[] { long.Parse("0123") } },
            }, _out, CancellationToken.None);
            Assert.Contains("Passcode: 0123", PdfText(path));
        }

        [Fact]
        public async Task CancelledExportStops()
        {
            var cancel = new CancellationTokenSource();
            _export.ExportProgressUpdated += (s, e) => cancel.Cancel();
            await Assert.ThrowsAnyAsync<OperationCanceledException>(() => _export.ExportContacts(_scan, new long[] { 1, 2, 3 }, ExportFormatType.Csv, _out, cancel.Token));
            Assert.False(File.Exists(Path.Combine(_out.FullName, "Contacts.csv")));

            _export.Pause();
            var stop = new CancellationTokenSource();
            var paused = _export.ExportMessages(_scan, new long[] { 10 }, ExportFormatType.Xml, _out, stop.Token);
            await Task.Delay(300);
            Assert.False(paused.IsCompleted);
            stop.Cancel();
            await Assert.ThrowsAnyAsync<OperationCanceledException>(() => paused);
            Assert.False(File.Exists(Path.Combine(_out.FullName, "Messages.xml")));
        }

        /// <summary>The text of the PDF's literal strings (ASCII content is written that way).</summary>
        private static string PdfText(string path)
        {
            var document = PdfReader.Open(path, PdfDocumentOpenMode.Import);
            var text = new StringBuilder();
            foreach (var stream in document.Internals.GetAllObjects().OfType<PdfDictionary>().Where(d => d.Stream != null))
            {
                foreach (Match m in Regex.Matches(Encoding.ASCII.GetString(stream.Stream.UnfilteredValue), @"\((.*?)\) ?Tj"))
                {
                    text.AppendLine(m.Groups[1].Value);
                }
            }
            return text.ToString();
        }
    }
}
