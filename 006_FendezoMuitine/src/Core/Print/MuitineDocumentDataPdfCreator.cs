using Fendezo.Framework.Core.Application;
using Fendezo.Framework.Core.Documents;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;

namespace Fendezo.Muitine.Core.Print
{
    /// <summary>
    /// Writes a document's data (its kind and number, then each filled item) into a PDF (an
    /// Excel file for an Excel destination, a line a row), and prints the same lines; a list is
    /// read from the archive of the kind given.
    /// </summary>
    public class MuitineDocumentDataPdfCreator : MuitineDocumentPdfCreator
    {
        private readonly MuitineDocumentType listKind;

        public MuitineDocumentDataPdfCreator(ApplicationEnvironmentCore environment, MuitineDocumentType listKind) : base(environment)
        {
            this.listKind = listKind;
        }

        protected override void CreatePdf(DocumentPrintArgsBase args, string outputFile)
        {
            var lines = GetLines(args.SourceDocument).ToList();
            if (args.Destination == Klevas.Core.Controls.GridExportType.Excel || args.Destination == Klevas.Core.Controls.GridExportType.ExcelFile)
            {
                // The item and its value in two columns.
                MiniExcelLibs.MiniExcel.SaveAs(outputFile, lines.Select(line => line.Split(new[] { ": " }, 2, StringSplitOptions.None))
                    .Select(parts => new Dictionary<string, object> { ["A"] = parts[0], ["B"] = parts.Length > 1 ? parts[1] : "" }), printHeader: false, overwriteFile: true);
                return;
            }
            var builder = new PdfDocumentBuilder();
            var fontFile = GetFontFile();
            var font = fontFile == null ? builder.AddStandard14Font(Standard14Font.Helvetica) : builder.AddTrueTypeFont(File.ReadAllBytes(fontFile));
            PdfPageBuilder page = null;
            double top = 0;
            foreach (var line in lines)
            {
                if (page == null || top < 40)
                {
                    page = builder.AddPage(PageSize.A4);
                    top = page.PageSize.Height - 40;
                }
                page.AddText(line, 9, new PdfPoint(40, top), font);
                top -= 12;
            }
            File.WriteAllBytes(outputFile, builder.Build());
            if (args.Destination == Klevas.Core.Controls.GridExportType.Print)
                PrintDocument = GetPrintDocument(args, lines);
        }

        /// <summary>
        /// A TrueType font of the system that has the Lithuanian letters; none: the PDF's standard
        /// font (Latin letters only).
        /// </summary>
        private static string GetFontFile()
        {
            var folders = new[] { System.Environment.GetFolderPath(System.Environment.SpecialFolder.Fonts), "/usr/share/fonts" };
            return folders.Where(Directory.Exists)
                .SelectMany(folder => new[] { "arial.ttf", "DejaVuSans.ttf" }.SelectMany(name => Directory.GetFiles(folder, name, SearchOption.AllDirectories)))
                .FirstOrDefault();
        }

        /// <summary>
        /// The document's kind and number, then "name: value" of each item that holds a value.
        /// </summary>
        public static IEnumerable<string> GetLines(MuitineDocumentHead document)
        {
            yield return $"{document.DocumentKind.GetTitle()} {document.RegistrationNumber}".Trim();
            foreach (var line in GetItemLines(document, "", new HashSet<object>()))
                yield return line;
        }

        private static IEnumerable<string> GetItemLines(IDocument node, string path, HashSet<object> visited)
        {
            if (!visited.Add(node))
                yield break;
            if (node is IDocumentItem item)
            {
                var value = item.ValueObject is IEnumerable && !(item.ValueObject is string) ? null : item.ValueObject?.ToString();
                if (!string.IsNullOrWhiteSpace(value))
                    yield return $"{path}: {value.Replace('\r', ' ').Replace('\n', ' ')}";
            }
            if (node is DocumentGroup group)
            {
                foreach (var child in group.GetChildren())
                    foreach (var line in GetItemLines(child, $"{path}.{child.Name}".Trim('.'), visited))
                        yield return line;
            }
            // A list of groups (the goods, ...): each of its groups, numbered.
            if (node is IEnumerable list && !(node is IDocumentItem))
            {
                var number = 0;
                foreach (var child in list.OfType<IDocument>())
                    foreach (var line in GetItemLines(child, $"{path}[{++number}]", visited))
                        yield return line;
            }
        }

        private static PrintDocument GetPrintDocument(DocumentPrintArgsBase args, List<string> lines)
        {
            var printDocument = GetLinesPrintDocument(lines, FontFamily.GenericSansSerif, 9);
            if (!string.IsNullOrEmpty(args.Printer))
                printDocument.PrinterSettings.PrinterName = args.Printer;
            printDocument.PrinterSettings.Copies = (short)Math.Max(1, args.CopiesToPrint);
            return printDocument;
        }

        /// <summary>
        /// A print document of the lines, one under another in the font of the family and size,
        /// page after page.
        /// </summary>
        internal static PrintDocument GetLinesPrintDocument(IList<string> lines, FontFamily family, float size)
        {
            var printDocument = new PrintDocument { DocumentName = lines.FirstOrDefault() };
            var next = 0;
            printDocument.PrintPage += (sender, e) =>
            {
                using (var font = new Font(family, size))
                {
                    float top = e.MarginBounds.Top;
                    for (; next < lines.Count && top + font.GetHeight(e.Graphics) < e.MarginBounds.Bottom; next++)
                    {
                        e.Graphics.DrawString(lines[next], font, Brushes.Black, e.MarginBounds.Left, top);
                        top += font.GetHeight(e.Graphics);
                    }
                }
                e.HasMorePages = next < lines.Count;
            };
            return printDocument;
        }

        /// <summary>
        /// Each document of the list's identities, read from the archive, with the list's choices.
        /// </summary>
        protected override IEnumerable<DocumentPrintArgsBase> GetDocumentArguments(DocumentPrintArgsBase args)
        {
            var idList = (IEnumerable<string>)args.GetType().GetProperty("IdList")?.GetValue(args) ?? Enumerable.Empty<string>();
            foreach (var id in idList)
            {
                var document = MuitineDocumentHead.GetEmptyDocumentByType(listKind);
                var editArgs = new MuitineDocumentEditArgs { DocumentKind = listKind, DocumentLocation = MuitineDocumentLocation.archive, Identity = id, Mode = Klevas.Core.Orm.DocumentEngineMode.Read };
                if (!document.PrepareData(editArgs, true))
                    throw document.LoadException ?? new InvalidDataException(id);
                yield return new DocumentPrintArgsBase { SourceDocument = document, Destination = args.Destination, MainForm = args.MainForm };
            }
        }
    }
}
