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
    }
}
