/*
 * Carries a TIR document to printing, holding it both as the typed Tir property and as the base
 * class's SourceDocument.
 */
using Fendezo.Muitine.Core.Print;
using Fendezo.Muitine.Customs.Tir;

namespace Fendezo.Muitine.Customs.Tir.Print
{
    public class TirDocumentPrintArgs : ArchiveListPrintArgs<TirDocumentPrintArgs>
    {
        /// <summary>
        /// The printed document.
        /// </summary>
        public TirDocument Tir { get; set; }

        public TirDocumentPrintArgs()
        {
        }

        public TirDocumentPrintArgs(TirDocument document)
        {
            Tir = document;
            // Both properties get the same reference here, but setting Tir later leaves
            // SourceDocument unchanged.
            SourceDocument = document;
        }

        /// <summary>
        /// Does the same as the one-argument constructor, in a form usable as a method group.
        /// </summary>
        public static TirDocumentPrintArgs FromTir(TirDocument document)
        {
            return new TirDocumentPrintArgs(document);
        }
    }
}
