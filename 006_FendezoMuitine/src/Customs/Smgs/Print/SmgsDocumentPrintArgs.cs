/*
 * Print arguments for one SmgsDocument. FromSmgs builds them so that the typed Smgs property and
 * the base SourceDocument both refer to the same object.
 */
using Fendezo.Muitine.Core.Print;
using Fendezo.Muitine.Customs.Smgs;

namespace Fendezo.Muitine.Customs.Smgs.Print
{
    public class SmgsDocumentPrintArgs : ArchiveListPrintArgs<SmgsDocumentPrintArgs>
    {
        /// <summary>
        /// The printed document.
        /// </summary>
        public SmgsDocument Smgs { get; set; }

        /// <summary>
        /// A null document is not rejected; it gives arguments whose Smgs and SourceDocument are
        /// both null.
        /// </summary>
        public static SmgsDocumentPrintArgs FromSmgs(SmgsDocument document)
        {
            return new SmgsDocumentPrintArgs { Smgs = document, SourceDocument = document };
        }
    }
}
