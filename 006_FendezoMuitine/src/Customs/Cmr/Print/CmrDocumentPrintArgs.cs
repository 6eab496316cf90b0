/*
 * Carries the CmrDocument to print, built through FromCmr.
 */
using Fendezo.Muitine.Core.Print;
using Fendezo.Muitine.Customs.Cmr;

namespace Fendezo.Muitine.Customs.Cmr.Print
{
    public class CmrDocumentPrintArgs : ArchiveListPrintArgs<CmrDocumentPrintArgs>
    {
        /// <summary>
        /// The printed document.
        /// </summary>
        public CmrDocument Cmr { get; set; }

        /// <summary>
        /// Sets Cmr and SourceDocument to the same instance; a null document gives arguments with
        /// both set to null, since nothing checks it.
        /// </summary>
        public static CmrDocumentPrintArgs FromCmr(CmrDocument document)
        {
            return new CmrDocumentPrintArgs { Cmr = document, SourceDocument = document };
        }
    }
}
