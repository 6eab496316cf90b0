using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Core.Print.Settings;
using Fendezo.Muitine.Customs.BD;
using System.Collections.Generic;

namespace Fendezo.Muitine.Core.Print
{
    /// <summary>
    /// What to print of a document and where: the print dialog edits it, the print and PDF
    /// engines read it. The document kinds' own arguments derive from it.
    /// </summary>
    public class DocumentPrintArgsBase : OrmEntityRowCore
    {
        private PrintData printData;
        private DocumentPrintData printSettings;

        /// <summary>
        /// The document printed.
        /// </summary>
        public MuitineDocumentHead SourceDocument { get; set; }

        public GridExportType Destination { get; set; } = GridExportType.Print;

        public string Printer { get; set; }

        public int CopiesToPrint { get; set; } = 1;

        /// <summary>
        /// Name of the form printed as the main one.
        /// </summary>
        public string MainForm { get; set; }

        /// <summary>
        /// The copies (exemplars) of the document that can be printed, and the chosen one.
        /// </summary>
        public List<EnumerationItem> EgzemplioriusList { get; set; } = new List<EnumerationItem>();

        public string EgzemplioriusNo { get; set; }

        public bool PrintBd { get; set; } = true;

        public bool PrintBdBis { get; set; } = true;

        public bool PrintBdk { get; set; } = true;

        public bool PrintBdkBis { get; set; } = true;

        public bool PrintVd { get; set; }

        public bool PrintVdSecond { get; set; }

        public bool PrintVdBis { get; set; }

        public bool PrintAllVd { get; set; }

        public bool PrintTaxes { get; set; }

        public bool Print1stSide { get; set; } = true;

        public bool Print2ndSide { get; set; }

        /// <summary>
        /// The print settings of all documents, read when first needed.
        /// </summary>
        public PrintData PrintData
        {
            get { return printData ?? (printData = PrintData.LoadXml()); }
            set { printData = value; }
        }

        /// <summary>
        /// The print settings of the printed document's forms (those of its kind, read when
        /// first needed).
        /// </summary>
        public DocumentPrintData PrintSettings
        {
            get { return printSettings ?? (SourceDocument == null ? null : printSettings = PrintData.GetDocumentPrintData(SourceDocument.DocumentKind.ToString())); }
            set { printSettings = value; }
        }

        /// <summary>
        /// The document has no printed forms, only report templates.
        /// </summary>
        public virtual bool HasOnlyReports => PrintSettings == null || PrintSettings.FormDataList.Count == 0;
    }
}
