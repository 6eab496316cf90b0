using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Bd
{
    public class TransitGoodItem : DocumentGroup
    {
        public TransitGoodItem()
        {
            Code = new DocumentItem<string>(this, nameof(Code));
            EilNr = new DocumentItem<string>(this, nameof(EilNr));
            ItemValueDecimal = new DocumentItem<decimal>(this, nameof(ItemValueDecimal));
            NationalCode = new DocumentItem<string>(this, nameof(NationalCode));
            QuantityDecimal = new DocumentItem<decimal>(this, nameof(QuantityDecimal));
            StatisticalValueDecimal = new DocumentItem<decimal>(this, nameof(StatisticalValueDecimal));
            Taric = new DocumentItem<string>(this, nameof(Taric));
        }

        public TransitGoodItem(IDocument parent) : base(parent)
        {
            Code = new DocumentItem<string>(this, nameof(Code));
            EilNr = new DocumentItem<string>(this, nameof(EilNr));
            ItemValueDecimal = new DocumentItem<decimal>(this, nameof(ItemValueDecimal));
            NationalCode = new DocumentItem<string>(this, nameof(NationalCode));
            QuantityDecimal = new DocumentItem<decimal>(this, nameof(QuantityDecimal));
            StatisticalValueDecimal = new DocumentItem<decimal>(this, nameof(StatisticalValueDecimal));
            Taric = new DocumentItem<string>(this, nameof(Taric));
        }

        public DocumentItem<string> Code { get; }

        public DocumentItem<string> EilNr { get; }

        public DocumentItem<decimal> ItemValueDecimal { get; }

        public DocumentItem<string> NationalCode { get; }

        public DocumentItem<decimal> QuantityDecimal { get; }

        public DocumentItem<decimal> StatisticalValueDecimal { get; }

        public DocumentItem<string> Taric { get; }
    }
}
