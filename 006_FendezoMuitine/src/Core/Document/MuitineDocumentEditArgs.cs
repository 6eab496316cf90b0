using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Customs.BD;
using System;
using System.Collections.Generic;

namespace Fendezo.Muitine.Core.Document
{
    /// <summary>
    /// What document to open and how: kind, where it is, its identity and the engine mode.
    /// </summary>
    public class MuitineDocumentEditArgs : EventArgs, IComparable<MuitineDocumentEditArgs>
    {
        public MuitineDocumentType DocumentKind { get; set; }

        public MuitineDocumentLocation DocumentLocation { get; set; }

        public object Identity { get; set; }

        public List<object> IdentitiesList { get; set; }

        public DocumentEngineMode Mode { get; set; }

        /// <summary>
        /// Subtype of the document (BDK type, declaration type).
        /// </summary>
        public string BdkType { get; set; }

        public string SvsType { get; set; }

        public string PmfFile { get; set; }

        /// <summary>
        /// The document a new one is made from (clone, new by archive).
        /// </summary>
        public MuitineDocumentEditArgs Source { get; set; }

        /// <summary>
        /// A document already in memory to open instead of reading one.
        /// </summary>
        public MuitineDocumentHead DataSource { get; set; }

        public bool IsFromArchive { get; set; }

        /// <summary>
        /// Caption of the form button to open first.
        /// </summary>
        public string PrefferedPartId { get; set; }

        /// <summary>
        /// True until the package item has loaded the document.
        /// </summary>
        public bool IsLoading { get; set; } = true;

        /// <summary>
        /// The package (collection form) the document is added to, or null for its own window.
        /// </summary>
        public MuitineDocumentCollectionUiModelForm CurrentPackage { get; set; }

        /// <summary>
        /// 0 when both name the same document (kind, location, identity and subtype).
        /// </summary>
        public int CompareTo(MuitineDocumentEditArgs other)
        {
            if (other == null)
                return 1;
            if (ReferenceEquals(this, other))
                return 0;
            int result = DocumentKind.CompareTo(other.DocumentKind);
            if (result != 0)
                return result;
            result = DocumentLocation.CompareTo(other.DocumentLocation);
            if (result != 0)
                return result;
            result = string.Compare(Identity?.ToString() ?? "", other.Identity?.ToString() ?? "", StringComparison.Ordinal);
            if (result != 0)
                return result;
            return string.Compare(BdkType ?? "", other.BdkType ?? "", StringComparison.Ordinal);
        }
    }
}
