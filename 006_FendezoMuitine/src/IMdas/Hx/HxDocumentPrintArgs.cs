using Fendezo.Muitine.Core.Print;
using System.Collections.Generic;

namespace Fendezo.Muitine.IMdas.Hx
{
    public class HxDocumentPrintArgs : DocumentPrintArgsBase
    {
        /// <summary>
        /// The printed document.
        /// </summary>
        public HxDocument Hx { get; set; }

        /// <summary>
        /// Identities of the archived documents printed, when printing from a list.
        /// </summary>
        public List<string> IdList { get; set; } = new List<string>();

        public static HxDocumentPrintArgs FromHx(HxDocument document)
        {
            return new HxDocumentPrintArgs { Hx = document, SourceDocument = document };
        }

        public static HxDocumentPrintArgs FromList(List<string> idList)
        {
            return new HxDocumentPrintArgs { IdList = idList };
        }
    }
}
