/*
 * Groups the figures of a goods line as DocumentItem values under a parent document. The
 * constructor creates each item, named after its property, and wires Duty, Vat and Excise so that
 * a change to any of them recalculates TotalOfTaxes. The parameterless constructor gives a group
 * with no parent and no name.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Basic.Classification
{
    /// <summary>
    /// Quantities, values and taxes of a warehouse goods line (its total, balance, reserved or
    /// left-to-release figures).
    /// </summary>
    public class StatisticsOfDetail : DocumentGroup
    {
        public StatisticsOfDetail()
            : this(null, null)
        {
        }

        public StatisticsOfDetail(IDocument parent, string name)
            : base(parent, name)
        {
            Amount = new DocumentItem<decimal>(this, nameof(Amount));
            // Unit is a reference item that points at matvien rows by their kodas column.
            // AdditionalUnit, by contrast, is a plain string item.
            Unit = new DocumentReferenceItem<string>(typeof(MatavimoVienetai.matvien), "kodas", this, nameof(Unit));
            AdditionalAmount = new DocumentItem<decimal>(this, nameof(AdditionalAmount));
            AdditionalUnit = new DocumentItem<string>(this, nameof(AdditionalUnit));
            NumberOfPlaces = new DocumentItem<int>(this, nameof(NumberOfPlaces));
            Brutto = new DocumentItem<decimal>(this, nameof(Brutto));
            Netto = new DocumentItem<decimal>(this, nameof(Netto));
            StorageArea = new DocumentItem<decimal>(this, nameof(StorageArea));
            Value = new DocumentItem<decimal>(this, nameof(Value));
            Currency = new DocumentItem<string>(this, nameof(Currency));
            StatisticalValue = new DocumentItem<decimal>(this, nameof(StatisticalValue));
            Duty = new DocumentItem<decimal>(this, nameof(Duty));
            Vat = new DocumentItem<decimal>(this, nameof(Vat));
            Excise = new DocumentItem<decimal>(this, nameof(Excise));
            ValueInCurrency = new DocumentItem<decimal>(this, nameof(ValueInCurrency));
            TotalOfTaxes = new DocumentItem<decimal>(this, nameof(TotalOfTaxes));
            // The handlers are attached only after every item exists, so UpdateTotalOfTaxes never
            // reads a null item. TotalOfTaxes is not computed in the constructor and changes only
            // when one of the three taxes raises ValueChanged.
            Duty.ValueChanged += (sender, e) => UpdateTotalOfTaxes();
            Vat.ValueChanged += (sender, e) => UpdateTotalOfTaxes();
            Excise.ValueChanged += (sender, e) => UpdateTotalOfTaxes();
        }

        public DocumentItem<decimal> Amount { get; }

        public DocumentReferenceItem<string> Unit { get; }

        public DocumentItem<decimal> AdditionalAmount { get; }

        public DocumentItem<string> AdditionalUnit { get; }

        public DocumentItem<int> NumberOfPlaces { get; }

        public DocumentItem<decimal> Brutto { get; }

        public DocumentItem<decimal> Netto { get; }

        public DocumentItem<decimal> StorageArea { get; }

        public DocumentItem<decimal> Value { get; }

        public DocumentItem<string> Currency { get; }

        public DocumentItem<decimal> StatisticalValue { get; }

        public DocumentItem<decimal> Duty { get; }

        public DocumentItem<decimal> Vat { get; }

        public DocumentItem<decimal> Excise { get; }

        public DocumentItem<decimal> ValueInCurrency { get; }

        /// <summary>
        /// Duty, VAT and excise together.
        /// </summary>
        public DocumentItem<decimal> TotalOfTaxes { get; }

        /// <summary>
        /// Example: Duty 10.50, Vat 21.00 and Excise 0 give a TotalOfTaxes of 31.50. A value
        /// written directly to TotalOfTaxes is overwritten by the next change to any of the three
        /// taxes.
        /// </summary>
        private void UpdateTotalOfTaxes()
        {
            TotalOfTaxes.Value = Duty.Value + Vat.Value + Excise.Value;
        }
    }
}
