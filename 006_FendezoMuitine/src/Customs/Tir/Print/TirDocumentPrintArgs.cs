using Fendezo.Muitine.Core.Print;
using Fendezo.Muitine.Customs.Tir;
using System.Collections.Generic;

namespace Fendezo.Muitine.Customs.Tir.Print
{
    public class TirDocumentPrintArgs : DocumentPrintArgsBase
    {
        /// <summary>
        /// The printed document.
        /// </summary>
        public TirDocument Tir { get; set; }

        /// <summary>
        /// Identities of the archived documents printed, when printing from a list.
        /// </summary>
        public List<string> IdList { get; set; } = new List<string>();

        public TirDocumentPrintArgs()
        {
        }

        public TirDocumentPrintArgs(TirDocument document)
        {
            Tir = document;
            SourceDocument = document;
        }

        public static TirDocumentPrintArgs FromTir(TirDocument document)
        {
            return new TirDocumentPrintArgs(document);
        }

        public static TirDocumentPrintArgs FromList(List<string> idList)
        {
            return new TirDocumentPrintArgs { IdList = idList };
        }
    }
}
