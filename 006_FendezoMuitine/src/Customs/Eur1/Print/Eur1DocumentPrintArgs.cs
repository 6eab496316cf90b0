using Fendezo.Muitine.Core.Print;
using Fendezo.Muitine.Customs.EUR1;
using System.Collections.Generic;

namespace Fendezo.Muitine.Customs.Eur1.Print
{
    public class Eur1DocumentPrintArgs : DocumentPrintArgsBase
    {
        /// <summary>
        /// The printed document.
        /// </summary>
        public Eur1Document Eur1 { get; set; }

        /// <summary>
        /// Identities of the archived documents printed, when printing from a list.
        /// </summary>
        public List<string> IdList { get; set; } = new List<string>();

        public static Eur1DocumentPrintArgs FromEur(Eur1Document document)
        {
            return new Eur1DocumentPrintArgs { Eur1 = document, SourceDocument = document };
        }

        public static Eur1DocumentPrintArgs FromList(List<string> idList)
        {
            return new Eur1DocumentPrintArgs { IdList = idList };
        }
    }
}
