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

        /// <summary>
        /// The declaration's sheets are offered by its kind: a BD's or a BDK's (main and additional
        /// sheets), and its value declaration's when it has one.
        /// </summary>
        public static BdDocumentPrintArgs FromBd(BDDocument document)
        {
            bool isBdk = document?.Header.IsBdk.Value ?? false;
            bool hasVd = document?.HasVd ?? false;
            return new BdDocumentPrintArgs
            {
                Bd = document,
                SourceDocument = document,
                IsBdPartVisible = !isBdk,
                IsPrintBdVisible = !isBdk,
                IsPrintBdBisVisible = !isBdk,
                IsBdkPartVisible = isBdk,
                IsPrintBdkVisible = isBdk,
                IsPrintBdkBisVisible = isBdk,
                IsOtherPartVisible = hasVd,
                IsPrintVdVisible = hasVd
            };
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
