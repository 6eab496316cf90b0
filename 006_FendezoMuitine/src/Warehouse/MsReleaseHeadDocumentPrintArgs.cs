using Fendezo.Muitine.Core.Print;
using System.Collections.Generic;

namespace Fendezo.Muitine.Warehouse
{
    public class MsReleaseHeadDocumentPrintArgs : DocumentPrintArgsBase
    {
        /// <summary>
        /// The printed release.
        /// </summary>
        public MsReleaseHead Document { get; set; }

        /// <summary>
        /// Identities of the archived releases printed, when printing from a list.
        /// </summary>
        public List<string> IdList { get; set; } = new List<string>();

        public static MsReleaseHeadDocumentPrintArgs FromList(List<string> idList)
        {
            return new MsReleaseHeadDocumentPrintArgs { IdList = idList };
        }
    }
}
