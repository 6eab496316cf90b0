using Fendezo.Framework.Core.Application;
using Fendezo.Muitine.Customs.BD.Goods;

namespace Fendezo.Muitine.Customs.BD.BisImportFromTxt
{
    /// <summary>
    /// Imports goods items of a declaration from a text file.
    /// </summary>
    public class BDGoodImportEngine : TxtImportEngine<BisImportOptions, BDGood>
    {
        public BDGoodImportEngine(ApplicationEnvironmentCore environment, BDDocument document) : base(environment, document)
        {
        }
    }
}
