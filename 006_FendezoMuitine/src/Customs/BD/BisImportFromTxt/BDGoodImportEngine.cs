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

        private BDDocument Bd => (BDDocument)Document;

        protected override BDGood CreateItem()
        {
            return new BDGood(Bd.Goods);
        }

        /// <summary>
        /// The goods read follow the declaration's goods, or take their place when the question
        /// (DoNeedToRemoveExistingGoods) is answered yes; they are numbered again and box 5 counts them.
        /// </summary>
        protected override void RunAction()
        {
            base.RunAction();
            if (Result.Count == 0)
                return;
            if (Options.AskQuestion())
                Bd.Goods.Clear();
            Bd.Goods.AddRange(Result);
            for (int i = 0; i < Bd.Goods.Count; i++)
                Bd.Goods[i].D321.Value = i + 1;
            Bd.Header.D05.Value = Bd.Goods.Count;
            Bd.Header.D05.SetMustUpdate();
            Bd.IsChanged = true;
        }
    }
}
