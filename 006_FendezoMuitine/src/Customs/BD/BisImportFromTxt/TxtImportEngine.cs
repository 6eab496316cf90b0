using Fendezo.Framework.Core.Application;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.BD.BisImportFromTxt
{
    /// <summary>
    /// Imports rows of a declaration from a text file, read as Options say, into Result.
    /// </summary>
    public abstract class TxtImportEngine<TOptions, TItem> : SimpleDataTaskRunner
        where TOptions : ImportOptions, new()
        where TItem : OrmEntityRowCore, new()
    {
        protected TxtImportEngine(ApplicationEnvironmentCore environment, BDDocument document) : base(environment, false)
        {
            Document = document;
        }

        public IDocument Document { get; }

        public TOptions Options { get; } = new TOptions();

        public DocumentCollection<TItem> Result { get; } = new DocumentCollection<TItem>();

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
