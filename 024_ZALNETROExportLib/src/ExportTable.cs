using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using ClosedXML.Excel;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using PdfSharp.Snippets.Font;
using ZALNETRO.Enums;

namespace ZALNETRO.ExportLib
{
    /// <summary>
    /// The rows of one data type and the writers of each export format (one sheet, one section).
    /// Column names double as XML element names.
    /// </summary>
    public class ExportTable
    {
        public string Name { get; }
        public string ItemName { get; }
        public string[] Columns { get; }
        public List<string[]> Rows { get; } = new List<string[]>();

        public ExportTable(string name, string itemName, params string[] columns)
        {
            Name = name;
            ItemName = itemName;
            Columns = columns;
        }

        /// <summary>Writes the rows to path; rowDone runs after each row and may throw to stop before the file is saved.</summary>
        public void Write(ExportFormatType format, string path, Action rowDone)
        {
            switch (format)
            {
                case ExportFormatType.Csv:
                    var sb = new StringBuilder();
                    sb.Append(string.Join(",", Columns.Select(Csv))).Append("\r\n");
                    foreach (var row in Rows)
                    {
                        sb.Append(string.Join(",", row.Select(Csv))).Append("\r\n");
                        rowDone();
                    }
                    // Encoding.UTF8 writes a byte order mark first; the vCard file is written
                    // without one.
                    File.WriteAllText(path, sb.ToString(), Encoding.UTF8);
                    break;
                case ExportFormatType.Xml:
                    var root = new XElement(Name);
                    foreach (var row in Rows)
                    {
                        // Column names become element names, so they must be valid XML names or
                        // XElement throws. Null cells become empty elements, and each row needs at
                        // least as many cells as Columns.
                        root.Add(new XElement(ItemName, Columns.Select((c, i) => new XElement(c, row[i] ?? ""))));
                        rowDone();
                    }
                    new XDocument(root).Save(path);
                    break;
                case ExportFormatType.Pdf:
                    WritePdf(new[] { this }, path, rowDone);
                    break;
                case ExportFormatType.Xlsx:
                    using (var workbook = new XLWorkbook())
                    {
                        var sheet = workbook.AddWorksheet(Name);
                        // r = 0 is the header row taken from Columns, and data rows are r =
                        // 1..Rows.Count, so rowDone runs once per data row. Cells are 1-based.
                        for (var r = 0; r <= Rows.Count; r++)
                        {
                            var row = r == 0 ? Columns : Rows[r - 1];
                            for (var c = 0; c < row.Length; c++)
                            {
                                sheet.Cell(r + 1, c + 1).Value = row[c] ?? "";
                            }
                            if (r > 0) rowDone();
                        }
                        workbook.SaveAs(path);
                    }
                    break;
                default:
                    throw new NotSupportedException($"{format} export is not offered for this data type.");
            }
        }

        private static string Csv(string value)
        {
            value = value ?? "";
            // A value is quoted only when it holds a comma, quote, CR or LF, and quotes inside it
            // are doubled: a"b,c becomes "a""b,c".
            return value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0 ? value : "\"" + value.Replace("\"", "\"\"") + "\"";
        }

        private const double Margin = 40;

        static ExportTable()
        {
            // Where the platform has no such font (Linux, Mono) PDFsharp takes its bundled Segoe WP.
            GlobalFontSettings.FallbackFontResolver = new FailsafeFontResolver();
        }

        /// <summary>
        /// Writes each table as a heading and one block of "Column: value" lines per row, wrapped to
        /// the page width. rowDone is called after each row is laid out.
        /// </summary>
        public static void WritePdf(IEnumerable<ExportTable> tables, string path, Action rowDone)
        {
            var document = new PdfDocument();
            var font = new XFont("Arial", 9);
            var heading = new XFont("Arial", 14);
            XGraphics graphics = null;
            PdfPage page = null;
            double y = 0;

            void Line(string text, XFont f, double indent = 0)
            {
                // A new page starts for the first line, or when this line would cross the bottom
                // margin of 40 points.
                if (graphics == null || y + f.Height > page.Height.Point - Margin)
                {
                    graphics?.Dispose();
                    page = document.AddPage();
                    graphics = XGraphics.FromPdfPage(page);
                    y = Margin;
                }
                graphics.DrawString(text, f, XBrushes.Black, new XRect(Margin + indent, y, page.Width.Point - 2 * Margin - indent, f.Height), XStringFormats.TopLeft);
                y += f.Height;
            }

            void Wrapped(string text, XFont f, double indent)
            {
                // Makes sure a page and graphics exist before measuring.
                if (graphics == null) Line("", f);
                var width = page.Width.Point - 2 * Margin - indent;
                // An empty paragraph still draws a blank line.
                foreach (var paragraph in (text ?? "").Replace("\r", "").Split('\n'))
                {
                    var line = "";
                    foreach (var ch in paragraph)
                    {
                        // On overflow the line breaks at its last space, and the part after that
                        // space moves to the next line. With no space past index 0, the whole line
                        // is emitted and the word is cut mid-way.
                        if (graphics.MeasureString(line + ch, f).Width > width)
                        {
                            var cut = line.LastIndexOf(' ');
                            var next = cut > 0 ? line.Substring(cut + 1) : "";
                            Line(cut > 0 ? line.Substring(0, cut) : line, f, indent);
                            line = next;
                        }
                        line += ch;
                    }
                    Line(line, f, indent);
                }
            }

            foreach (var table in tables)
            {
                Line(table.Name, heading);
                foreach (var row in table.Rows)
                {
                    for (var c = 0; c < row.Length; c++)
                    {
                        // The first column starts at the margin; the rest are indented 12 points.
                        Wrapped($"{table.Columns[c]}: {row[c]}", font, c == 0 ? 0 : 12);
                    }
                    // Leaves half a line between rows and a full line between tables. If this
                    // passes the margin, the next Line starts a new page.
                    y += font.Height / 2;
                    rowDone();
                }
                y += font.Height;
            }
            // With no tables no page exists yet, so this adds a blank one; that gives Save a page
            // and gives graphics a value to dispose.
            if (graphics == null) Line("", font);
            // Disposing the last page's graphics finishes its drawing before Save.
            graphics.Dispose();
            document.Save(path);
        }
    }
}
