using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.BD.TemporaryData
{
    public class MIFRow : BDTemporaryListItem
    {
        public MIFRow()
        {
            CurrencyRate = new DocumentItem<decimal>(this, nameof(CurrencyRate));
            MifName = new DocumentItem<string>(this, nameof(MifName));
            TotalInCurrency = new DocumentItem<decimal>(this, nameof(TotalInCurrency));
        }

        public MIFRow(IDocument parent) : base(parent)
        {
            CurrencyRate = new DocumentItem<decimal>(this, nameof(CurrencyRate));
            MifName = new DocumentItem<string>(this, nameof(MifName));
            TotalInCurrency = new DocumentItem<decimal>(this, nameof(TotalInCurrency));
        }

        public bool AlwaysPerformValidation { get; set; }

        public bool IsNewRowMode { get; set; }

        public DocumentItem<decimal> CurrencyRate { get; }

        public DocumentItem<string> MifName { get; }

        public DocumentItem<decimal> TotalInCurrency { get; }
    }
}
