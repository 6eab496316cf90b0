using System.Collections.Generic;
using Fendezo.Muitine.Core.Print;

namespace Fendezo.Muitine.Customs.BD
{
    public class BdDocumentPrintArgs : DocumentPrintArgsBase
    {
        public bool IsBdkPartVisible { get; set; }

        public bool IsOtherPartVisible { get; set; }

        public bool IsPrintBdBisVisible { get; set; }

        public bool IsPrintBdVisible { get; set; }

        public bool IsPrintBdkBisVisible { get; set; }

        public bool IsPrintBdkVisible { get; set; }

        public bool IsPrintVdVisible { get; set; }

        public bool IsBdPartVisible { get; set; }

        public bool IsVdAllVisible { get; set; }

        public bool IsPrintTaxesVisible { get; set; }

        /// <summary>
        /// The printed declaration.
        /// </summary>
        public BDDocument Bd { get; set; }

        /// <summary>
        /// Identities of the archived declarations printed, when printing from a list.
        /// </summary>
        public List<string> IdList { get; set; } = new List<string>();

        /// <summary>
        /// Clears every print choice.
        /// </summary>
        public void PrintNone()
        {
            PrintBd = false;
            PrintBdBis = false;
            PrintBdk = false;
            PrintBdkBis = false;
            PrintVd = false;
            PrintVdSecond = false;
            PrintVdBis = false;
            PrintAllVd = false;
            PrintTaxes = false;
        }

        public static BdDocumentPrintArgs FromBd(BDDocument document)
        {
            return new BdDocumentPrintArgs { Bd = document, SourceDocument = document };
        }

        /// <summary>
        /// Prints the additional sheets of the declaration's value declaration.
        /// </summary>
        public static BdDocumentPrintArgs FromVdBis(BDDocument document)
        {
            return new BdDocumentPrintArgs { Bd = document, SourceDocument = document, PrintVdBis = true };
        }

        public static BdDocumentPrintArgs FromList(List<string> idList)
        {
            return new BdDocumentPrintArgs { IdList = idList };
        }
    }
}
