/*
 * Wraps one EUR.1 document as archive-list print arguments, built through FromEur.
 */
using Fendezo.Muitine.Core.Print;
using Fendezo.Muitine.Customs.EUR1;

namespace Fendezo.Muitine.Customs.Eur1.Print
{
    public class Eur1DocumentPrintArgs : ArchiveListPrintArgs<Eur1DocumentPrintArgs>
    {
        /// <summary>
        /// The printed document.
        /// </summary>
        public Eur1Document Eur1 { get; set; }

        public static Eur1DocumentPrintArgs FromEur(Eur1Document document)
        {
            // The same object fills Eur1 and the inherited SourceDocument, so arguments made here
            // always have the two equal.
            return new Eur1DocumentPrintArgs { Eur1 = document, SourceDocument = document };
        }
    }
}
