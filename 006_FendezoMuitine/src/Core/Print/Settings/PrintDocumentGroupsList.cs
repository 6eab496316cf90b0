using Fendezo.Klevas.Core.Orm;
using System.Linq;

namespace Fendezo.Muitine.Core.Print.Settings
{
    /// <summary>
    /// All printed forms of all documents as one list (grouped by GroupName) for the settings
    /// grid.
    /// </summary>
    public class PrintDocumentGroupsList : OrmEntity<PrintForm>
    {
        private readonly PrintData printData;

        public PrintDocumentGroupsList(PrintData printData)
        {
            this.printData = printData;
        }

        public PrintData PrintData => printData;

        /// <summary>
        /// Fills the list from the settings.
        /// </summary>
        public void Populate()
        {
            Clear();
            AddRange(printData.Documents.SelectMany(document => document.FormDataList));
        }
    }
}
