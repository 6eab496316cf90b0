using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Customs.BD;
using System;
using System.IO;

namespace Fendezo.Muitine.Customs.PPMExchange
{
    /// <summary>
    /// A document file of the PPM exchange folder as its list shows it.
    /// </summary>
    public class PpmDocumentInfo : OrmEntityRow, IArchInfoHolder
    {
        public MuitineDocumentType DocumentKind { get; set; }

        /// <summary>
        /// Same as DocumentKind.
        /// </summary>
        public MuitineDocumentType DocumentType => DocumentKind;

        public string DocumentKindText => DocumentKind == MuitineDocumentType.Undefined ? "" : DocumentKind.GetTitle();

        public string DocumentAdditionalKindText { get; set; }

        public MuitineDocumentLocation DocumentLocation { get; set; } = MuitineDocumentLocation.CustomsDocumentArchive;

        public string DocumentLocationText => DocumentLocation.ToString();

        public string DocumentReference { get; set; }

        public string DocumentExporter { get; set; }

        public string DocumentImporter { get; set; }

        public DateTime? DocumentDate { get; set; }

        /// <summary>
        /// The file with its folder.
        /// </summary>
        public string FullFileName { get; set; }

        public string FileName => Path.GetFileName(FullFileName ?? "");

        /// <summary>
        /// The document can be written as an MDAS XML message: a declaration (BD, H6/H7).
        /// </summary>
        public bool IsMdasXmlSupported => DocumentKind.GetClrType() == typeof(BDDocument) || DocumentKind.GetClrType() == typeof(IMdas.Hx.HxDocument);

        /// <summary>
        /// The document can be written as JSON.
        /// </summary>
        public bool IsPpmJsonSupported => true;

        public static PpmDocumentInfo FromIArchInfoHolder(IArchInfoHolder item)
        {
            if (item is PpmDocumentInfo info)
                return info;
            return new PpmDocumentInfo
            {
                DocumentKind = item.DocumentKind,
                DocumentAdditionalKindText = item.DocumentAdditionalKindText,
                DocumentLocation = item.DocumentLocation,
                DocumentReference = item.DocumentReference,
                DocumentExporter = item.DocumentExporter,
                DocumentImporter = item.DocumentImporter,
                DocumentDate = item.DocumentDate,
                FullFileName = item.FileName
            };
        }

        /// <summary>
        /// Arguments that open the document from its file.
        /// </summary>
        public MuitineDocumentEditArgs GetEditArgs()
        {
            return new MuitineDocumentEditArgs
            {
                DocumentKind = DocumentKind,
                DocumentLocation = DocumentLocation,
                Identity = DocumentReference,
                PmfFile = FullFileName,
                Mode = DocumentEngineMode.MDF
            };
        }

        /// <summary>
        /// Arguments that make a new document from the file's one.
        /// </summary>
        public MuitineDocumentEditArgs GetCloneArgs()
        {
            return new MuitineDocumentEditArgs
            {
                DocumentKind = DocumentKind,
                Mode = DocumentEngineMode.Clone,
                Source = GetEditArgs()
            };
        }
    }
}
