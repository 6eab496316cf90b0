/*
 * Carries an APS document to the archive-list printing code.
 */
using Fendezo.Muitine.Core.Print;
using Fendezo.Muitine.Customs.APS;

namespace Fendezo.Muitine.Customs.APS.Print
{
    public class ApsDocumentPrintArgs : ArchiveListPrintArgs<ApsDocumentPrintArgs>
    {
        /// <summary>
        /// The printed document.
        /// </summary>
        public ApsDocument ApsDocument { get; set; }

        public static ApsDocumentPrintArgs FromPA(ApsDocument document)
        {
            // Sets the inherited SourceDocument to the same instance, so both properties point at
            // one document.
            return new ApsDocumentPrintArgs { ApsDocument = document, SourceDocument = document };
        }
    }
}
