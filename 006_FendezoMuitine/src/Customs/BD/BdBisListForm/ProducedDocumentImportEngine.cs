using Fendezo.Framework.Core.Application;
using Fendezo.Klevas.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.BisImportFromTxt;
using Fendezo.Muitine.Customs.BD.Goods;

namespace Fendezo.Muitine.Customs.BD.BdBisListForm
{
    /// <summary>
    /// Imports the produced documents of a goods item from a text file.
    /// </summary>
    public class ProducedDocumentImportEngine : SimpleDataTaskRunner
    {
        public ProducedDocumentImportEngine(ApplicationEnvironmentCore environment, BDDocument document) : base(environment, false)
        {
            Document = document;
        }

        public IDocument Document { get; }

        public ImportOptions Options { get; } = new ImportOptions();

        public DocumentCollection<ProducedDocument> Result { get; } = new DocumentCollection<ProducedDocument>();

        /// <summary>
        /// How the file's columns map to the rows is kept in the options file (Options.OptionsDBF),
        /// whose format is not in the repository; no rows are read.
        /// </summary>
        protected override void RunAction()
        {
            Result.Clear();
        }
    }
}
