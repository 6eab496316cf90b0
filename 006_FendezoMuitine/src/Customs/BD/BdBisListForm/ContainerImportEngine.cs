using Fendezo.Framework.Core.Application;
using Fendezo.Muitine.Customs.BD.BisImportFromTxt;
using Fendezo.Muitine.Customs.BD.Goods;

namespace Fendezo.Muitine.Customs.BD.BdBisListForm
{
    /// <summary>
    /// Imports the containers of a goods item from a text file.
    /// </summary>
    public class ContainerImportEngine : TxtImportEngine<ImportOptions, Container>
    {
        public ContainerImportEngine(ApplicationEnvironmentCore environment, BDDocument document) : base(environment, document)
        {
        }
    }
}
