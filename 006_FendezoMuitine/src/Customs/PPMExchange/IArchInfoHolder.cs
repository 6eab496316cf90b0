using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using System;

namespace Fendezo.Muitine.Customs.PPMExchange
{
    /// <summary>
    /// What a list shows of a stored document: its kind, number, parties and date.
    /// </summary>
    public interface IArchInfoHolder
    {
        MuitineDocumentType DocumentKind { get; }

        string DocumentKindText { get; }

        string DocumentAdditionalKindText { get; }

        MuitineDocumentLocation DocumentLocation { get; }

        string DocumentLocationText { get; }

        string DocumentReference { get; }

        string DocumentExporter { get; }

        string DocumentImporter { get; }

        DateTime? DocumentDate { get; }

        /// <summary>
        /// Name of the file the document is kept in, without its folder.
        /// </summary>
        string FileName { get; }
    }
}
