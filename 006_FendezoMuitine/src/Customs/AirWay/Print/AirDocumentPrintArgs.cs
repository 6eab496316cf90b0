using Fendezo.Muitine.Core.Print;
using Fendezo.Muitine.Customs.AirWay;
using System.Collections.Generic;

namespace Fendezo.Muitine.Customs.AirWay.Print
{
    public class AirDocumentPrintArgs : DocumentPrintArgsBase
    {
        /// <summary>
        /// The printed document.
        /// </summary>
        public AirDocument Air { get; set; }

        /// <summary>
        /// Identities of the archived documents printed, when printing from a list.
        /// </summary>
        public List<string> IdList { get; set; } = new List<string>();

        public static AirDocumentPrintArgs FromAir(AirDocument document)
        {
            return new AirDocumentPrintArgs { Air = document, SourceDocument = document };
        }

        public static AirDocumentPrintArgs FromList(List<string> idList)
        {
            return new AirDocumentPrintArgs { IdList = idList };
        }
    }
}
