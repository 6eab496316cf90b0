using System;
using Fendezo.Klevas.Core.Application;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Customs.Bd;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Customs.BD.TemporaryData;

namespace Fendezo.Muitine.Customs.BD.Taxes
{
    /// <summary>
    /// Calculates the taxes of a declaration's goods items (or of one item, one temporary row or
    /// one transit goods item); the rows found are in ResultData.
    /// </summary>
    public class TaxesCalculator : SimpleDataTaskRunner, IDisposable
    {
        public TaxesCalculator(BDDocument document, TaxesCalculatorMode mode) : base(MuitineApplication.Environment)
        {
            Document = document;
            Mode = mode;
        }

        public TaxesCalculator(BDGood good, TaxesCalculatorMode mode, BDTemporaryListItem temporaryItem = null, TransitGoodItem transitGood = null)
            : base(MuitineApplication.Environment)
        {
            Good = good;
            Document = good?.Bd;
            Mode = mode;
            TemporaryItem = temporaryItem;
            TransitGood = transitGood;
        }

        public BDDocument Document { get; }

        public BDGood Good { get; }

        public TaxesCalculatorMode Mode { get; }

        public BDTemporaryListItem TemporaryItem { get; }

        public TransitGoodItem TransitGood { get; }

        /// <summary>
        /// Off, the calculation leaves out the logic validation of the declaration.
        /// </summary>
        public bool FromLogicValidate { get; set; } = true;

        public TaxesList ResultData { get; private set; }

        /// <summary>
        /// The tariff rules the taxes are calculated by are not in the repository: the result is
        /// the goods item's own taxes rows.
        /// </summary>
        protected override void RunAction()
        {
            ResultData = new TaxesList(Good != null ? (System.Collections.Generic.IEnumerable<TaxesItem>)Good.Taxes : new TaxesItem[0]);
        }

        public void Dispose()
        {
            ResultData = null;
        }
    }
}
