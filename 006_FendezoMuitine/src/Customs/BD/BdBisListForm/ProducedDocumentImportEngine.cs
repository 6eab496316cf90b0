using Fendezo.Framework.Core.Application;
using Fendezo.Muitine.Customs.BD.BisImportFromTxt;
using Fendezo.Muitine.Customs.BD.Goods;

namespace Fendezo.Muitine.Customs.BD.BdBisListForm
{
    /// <summary>
    /// Imports the produced documents of a goods item from a text file.
    /// </summary>
    public class ProducedDocumentImportEngine : TxtImportEngine<ImportOptions, ProducedDocument>
    {
        public ProducedDocumentImportEngine(ApplicationEnvironmentCore environment, BDDocument document) : base(environment, document)
        {
        }
    }
}
