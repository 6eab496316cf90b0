using System;
using Fendezo.Muitine.Basic.Classification.MatavimoVienetai;
using Fendezo.Muitine.Basic.Classification.Salys;
using Fendezo.Muitine.Basic.Classification.ValiutuKursai;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Archive;
using Fendezo.Muitine.Customs.BD.Goods;

namespace Fendezo.Muitine.Customs.Bd
{
    /// <summary>
    /// A goods item of a declaration as the transit taxes (guarantee) calculation takes it: the
    /// item's number and the data the user enters for the calculation, with the taxes found.
    /// The *Plain properties are the values as the grid shows them.
    /// </summary>
    public class TransitGoodItem : DocumentGroup
    {
        public TransitGoodItem() : this((IDocument)null)
        {
        }

        public TransitGoodItem(IDocument parent) : base(parent)
        {
            Code = new DocumentItem<string>(this, nameof(Code));
            EilNr = new DocumentItem<int>(this, nameof(EilNr));
            ItemValueDecimal = new DocumentItem<decimal>(this, nameof(ItemValueDecimal));
            NationalCode = new DocumentItem<string>(this, nameof(NationalCode));
            QuantityDecimal = new DocumentItem<decimal>(this, nameof(QuantityDecimal));
            StatisticalValueDecimal = new DocumentItem<decimal>(this, nameof(StatisticalValueDecimal));
            Taric = new DocumentItem<string>(this, nameof(Taric));
            Country = new DocumentReferenceItem<string>(typeof(salys), "kodas", this, nameof(Country));
            MeasurementUnits = new DocumentReferenceItem<string>(typeof(matvien), "kodas", this, nameof(MeasurementUnits));
            Currency = new DocumentReferenceItem<string>(typeof(valiuta), "kodas", this, nameof(Currency));
        }

        /// <summary>
        /// The row of a goods item: its number is the item's number (D321), its code the item's
        /// goods code (box 33), its value the item's price (box 42) in the currency of box 22.
        /// </summary>
        public TransitGoodItem(BDGood good) : this((IDocument)good)
        {
            Good = good;
            if (good != null)
            {
                EilNr.Value = good.D321.Value;
                Code.Value = good.D33.D33.KpnCode;
                ItemValueDecimal.Value = good.D42.D42.Value;
                Currency.Value = good.Bd?.Header.D22.D22V.Value;
            }
        }

        public BDGood Good { get; }

        public override BDDocument Bd => Good?.Bd ?? base.Bd;

        public DocumentItem<string> Code { get; }

        public DocumentItem<int> EilNr { get; }

        public DocumentItem<decimal> ItemValueDecimal { get; }

        public DocumentItem<decimal> ItemValue => ItemValueDecimal;

        public DocumentItem<string> NationalCode { get; }

        public DocumentItem<decimal> QuantityDecimal { get; }

        public DocumentItem<decimal> StatisticalValueDecimal { get; }

        public DocumentItem<string> Taric { get; }

        public DocumentReferenceItem<string> Country { get; }

        public DocumentReferenceItem<string> MeasurementUnits { get; }

        public DocumentReferenceItem<string> Currency { get; }

        /// <summary>
        /// The taxes the last calculation found for the item.
        /// </summary>
        public TaxesOrmEntityList CalculatedTaxes { get; set; }

        public event Action<object> InfoChanged;

        public string EilNrPlain => EilNr.Value.ToString();

        public string ShortCode => Code.Value;

        public string TaricPlain => Taric.Value;

        public string NationalCodePlain => NationalCode.Value;

        public string CountryPlain => Country.Value;

        public string MasurementUnitsListLink => null;

        public string MeasurementUnitsPlain => MeasurementUnits.Value;

        public decimal QuantityDecimalPlain => QuantityDecimal.Value;

        public decimal ItemValueDecimalPlain => ItemValueDecimal.Value;

        public string CurrencyPlain => Currency.Value;

        public decimal StatisticalValueDecimalPlain => StatisticalValueDecimal.Value;

        /// <summary>
        /// The goods item of the declaration this row stands for: the one with the row's number.
        /// </summary>
        public BDGood GetGoodByTransitGoodRecord()
        {
            if (Good?.Bd == null)
                return Good;
            foreach (var good in Good.Bd.Goods)
            {
                if (good.D321.Value == EilNr.Value)
                    return good;
            }
            return Good;
        }
    }
}
