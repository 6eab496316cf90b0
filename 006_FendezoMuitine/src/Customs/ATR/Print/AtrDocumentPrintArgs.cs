/*
 * Carries an A.TR document to the archive-list printing code.
 */
using Fendezo.Muitine.Core.Print;
using Fendezo.Muitine.Customs.ATR;

namespace Fendezo.Muitine.Customs.ATR.Print
{
    public class AtrDocumentPrintArgs : ArchiveListPrintArgs<AtrDocumentPrintArgs>
    {
        /// <summary>
        /// The printed document.
        /// </summary>
        public AtrDocument Atr { get; set; }

        public static AtrDocumentPrintArgs FromAtr(AtrDocument document)
        {
            // Fills both Atr and the inherited SourceDocument with the same document instance.
            return new AtrDocumentPrintArgs { Atr = document, SourceDocument = document };
        }
    }
}
