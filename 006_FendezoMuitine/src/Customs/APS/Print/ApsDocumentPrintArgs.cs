using Fendezo.Muitine.Core.Print;
using Fendezo.Muitine.Customs.APS;
using System.Collections.Generic;

namespace Fendezo.Muitine.Customs.APS.Print
{
    public class ApsDocumentPrintArgs : DocumentPrintArgsBase
    {
        /// <summary>
        /// The printed document.
        /// </summary>
        public ApsDocument ApsDocument { get; set; }

        /// <summary>
        /// Identities of the archived documents printed, when printing from a list.
        /// </summary>
        public List<string> IdList { get; set; } = new List<string>();

        public static ApsDocumentPrintArgs FromPA(ApsDocument document)
        {
            return new ApsDocumentPrintArgs { ApsDocument = document, SourceDocument = document };
        }

        public static ApsDocumentPrintArgs FromList(List<string> idList)
        {
            return new ApsDocumentPrintArgs { IdList = idList };
        }
    }
}
