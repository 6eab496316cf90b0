using System;
using System.Linq;
using Fendezo.Klevas.Core.Application;
using Fendezo.Muitine.Basic.Classification.ValiutuKursai;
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
        /// The rows' rates are the measures entered on the goods item (MTipas A.. duty, 1.. excise,
        /// B.. VAT); duty is charged on the customs value (box 42 in euro at the box 23 rate, units
        /// of the currency for one euro), excise on its entered base and VAT on the customs value
        /// with duty and excise. Rows entered by hand (MPagrNo) keep their sums. For a whole
        /// declaration every item's rows are replaced and the header sums counted again.
        /// A transit goods item (the guarantee) is charged on copies of its item's rows, its own
        /// value standing for box 42 at its currency's rate in the currency rates. Each row is
        /// named by its kind (Mokest +Muitas, +Akc, +PVM).
        /// </summary>
        protected override void RunAction()
        {
            if (Good != null)
            {
                ResultData = new TaxesList(Calculate(Good));
                return;
            }
            foreach (var good in Document.Goods)
            {
                var rows = Calculate(good);
                good.Taxes.Clear();
                good.Taxes.AddRange(rows);
                good.Taxes.CalculateTotals();
            }
            Document.CalculateSums();
            Document.IsChanged = true;
        }

        private System.Collections.Generic.List<TaxesItem> Calculate(BDGood good)
        {
            var rows = TransitGood == null ? good.Taxes.ToList() : good.Taxes.Select(row => Copy(good, row)).ToList();
            var rate = string.IsNullOrEmpty(TransitGood?.Currency.Value) ? Document?.Header.D23.D23.Value ?? 0m
                : (TransitGood.Currency.GetRecordByKey(TransitGood.Currency.Value) as valiuta)?.kursaseur ?? 0m;
            var amount = TransitGood == null ? good.D42.D42.Value : TransitGood.ItemValueDecimal.Value;
            var value = Math.Round(rate == 0m ? amount : amount / rate, 2, MidpointRounding.AwayFromZero);
            var added = 0m;
            foreach (var row in rows.Where(row => string.IsNullOrEmpty(row.Mokest.Value)))
                row.Mokest.Value = IsVat(row) ? "+PVM" : (row.MTipas.Value ?? "").StartsWith("1") ? "+Akc" : "+Muitas";
            foreach (var row in rows.Where(row => !IsVat(row)))
            {
                if (!row.MPagrNo.Value && !(row.MTipas.Value ?? "").StartsWith("1"))
                    row.MPagr.Value = value;
                row.CalculateDutyTax();
                added += row.MSuma.Value;
            }
            foreach (var row in rows.Where(IsVat))
            {
                if (!row.MPagrNo.Value)
                    row.MPagr.Value = value + added;
                row.CalculateDutyTax();
            }
            return rows;
        }

        private static TaxesItem Copy(BDGood good, TaxesItem row)
        {
            var copy = new TaxesItem(good.Taxes);
            BDDocument.SetValues(copy, BDDocument.GetValues(row));
            return copy;
        }

        private static bool IsVat(TaxesItem row)
        {
            return (row.MTipas.Value ?? "").StartsWith("B");
        }

        public void Dispose()
        {
            ResultData = null;
        }
    }
}
