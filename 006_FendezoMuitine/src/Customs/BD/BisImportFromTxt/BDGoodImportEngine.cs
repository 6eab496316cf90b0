using Fendezo.Framework.Core.Application;
using Fendezo.Klevas.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Goods;

namespace Fendezo.Muitine.Customs.BD.BisImportFromTxt
{
    /// <summary>
    /// Imports goods items of a declaration from a text file.
    /// </summary>
    public class BDGoodImportEngine : SimpleDataTaskRunner
    {
        public BDGoodImportEngine(ApplicationEnvironmentCore environment, BDDocument document) : base(environment, false)
        {
            Document = document;
        }

        public IDocument Document { get; }

        public BisImportOptions Options { get; } = new BisImportOptions();

        public DocumentCollection<BDGood> Result { get; } = new DocumentCollection<BDGood>();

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
