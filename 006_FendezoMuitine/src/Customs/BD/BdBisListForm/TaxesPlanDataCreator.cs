using System.Collections.Generic;
using Fendezo.Klevas.Core.Application;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Customs.Bd;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Customs.BD.Taxes;
using Fendezo.Muitine.Customs.BD.TemporaryData;

namespace Fendezo.Muitine.Customs.BD.BdBisListForm
{
    /// <summary>
    /// Makes the list of taxes (tax codes in order) a goods item is to have.
    /// </summary>
    public class TaxesPlanDataCreator : SimpleDataTaskRunner
    {
        private TaxesPlanDataCreator(BDGood good, TaxesCalculatorMode mode, BDTemporaryListItem temporaryItem, TransitGoodItem transitGood)
            : base(MuitineApplication.Environment)
        {
            Good = good;
            Mode = mode;
            TemporaryItem = temporaryItem;
            TransitGood = transitGood;
        }

        public static TaxesPlanDataCreator Factory(BDGood good, TaxesCalculatorMode mode, BDTemporaryListItem temporaryItem, TransitGoodItem transitGood)
        {
            return new TaxesPlanDataCreator(good, mode, temporaryItem, transitGood);
        }

        public BDGood Good { get; }

        public TaxesCalculatorMode Mode { get; }

        public BDTemporaryListItem TemporaryItem { get; }

        public TransitGoodItem TransitGood { get; }

        public List<TaxesPlanItem> TaxesTable { get; } = new List<TaxesPlanItem>();

        /// <summary>
        /// The rules deciding which taxes a goods item has are not in the repository; the plan
        /// stays empty.
        /// </summary>
        protected override void RunAction()
        {
            TaxesTable.Clear();
        }
    }
}
