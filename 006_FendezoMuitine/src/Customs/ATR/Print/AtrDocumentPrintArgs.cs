using Fendezo.Muitine.Core.Print;
using Fendezo.Muitine.Customs.ATR;
using System.Collections.Generic;

namespace Fendezo.Muitine.Customs.ATR.Print
{
    public class AtrDocumentPrintArgs : DocumentPrintArgsBase
    {
        /// <summary>
        /// The printed document.
        /// </summary>
        public AtrDocument Atr { get; set; }

        /// <summary>
        /// Identities of the archived documents printed, when printing from a list.
        /// </summary>
        public List<string> IdList { get; set; } = new List<string>();

        public static AtrDocumentPrintArgs FromAtr(AtrDocument document)
        {
            return new AtrDocumentPrintArgs { Atr = document, SourceDocument = document };
        }

        public static AtrDocumentPrintArgs FromList(List<string> idList)
        {
            return new AtrDocumentPrintArgs { IdList = idList };
        }
    }
}
