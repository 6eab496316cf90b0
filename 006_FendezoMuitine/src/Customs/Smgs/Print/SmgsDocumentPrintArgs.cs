using Fendezo.Muitine.Core.Print;
using Fendezo.Muitine.Customs.Smgs;
using System.Collections.Generic;

namespace Fendezo.Muitine.Customs.Smgs.Print
{
    public class SmgsDocumentPrintArgs : DocumentPrintArgsBase
    {
        /// <summary>
        /// The printed document.
        /// </summary>
        public SmgsDocument Smgs { get; set; }

        /// <summary>
        /// Identities of the archived documents printed, when printing from a list.
        /// </summary>
        public List<string> IdList { get; set; } = new List<string>();

        public static SmgsDocumentPrintArgs FromSmgs(SmgsDocument document)
        {
            return new SmgsDocumentPrintArgs { Smgs = document, SourceDocument = document };
        }

        public static SmgsDocumentPrintArgs FromList(List<string> idList)
        {
            return new SmgsDocumentPrintArgs { IdList = idList };
        }
    }
}
