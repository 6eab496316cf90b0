/*
 * Builds print arguments for an air document; FromAir sets both Air and the inherited
 * SourceDocument to the same document, so either property reaches it.
 */
using Fendezo.Muitine.Core.Print;
using Fendezo.Muitine.Customs.AirWay;

namespace Fendezo.Muitine.Customs.AirWay.Print
{
    public class AirDocumentPrintArgs : ArchiveListPrintArgs<AirDocumentPrintArgs>
    {
        /// <summary>
        /// The printed document.
        /// </summary>
        public AirDocument Air { get; set; }

        public static AirDocumentPrintArgs FromAir(AirDocument document)
        {
            return new AirDocumentPrintArgs { Air = document, SourceDocument = document };
        }
    }
}
