using Fendezo.Muitine.Core.Print;
using Fendezo.Muitine.Customs.Cmr;
using System.Collections.Generic;

namespace Fendezo.Muitine.Customs.Cmr.Print
{
    public class CmrDocumentPrintArgs : DocumentPrintArgsBase
    {
        /// <summary>
        /// The printed document.
        /// </summary>
        public CmrDocument Cmr { get; set; }

        /// <summary>
        /// Identities of the archived documents printed, when printing from a list.
        /// </summary>
        public List<string> IdList { get; set; } = new List<string>();

        public static CmrDocumentPrintArgs FromCmr(CmrDocument document)
        {
            return new CmrDocumentPrintArgs { Cmr = document, SourceDocument = document };
        }

        public static CmrDocumentPrintArgs FromList(List<string> idList)
        {
            return new CmrDocumentPrintArgs { IdList = idList };
        }
    }
}
