using Fendezo.Muitine.Basic.Classification.ValiutuKursai;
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
            MifCode = new DocumentReferenceItem<string>(null, null, this, nameof(MifCode));
            IMDASCode = new DocumentReferenceItem<string>(null, null, this, nameof(IMDASCode));
            CurrencyCodeReference = new DocumentReferenceItem<string>(typeof(valiuta), "kodas", this, nameof(CurrencyCodeReference));
        }

        public MIFRow(IDocument parent) : base(parent)
        {
            CurrencyRate = new DocumentItem<decimal>(this, nameof(CurrencyRate));
            MifName = new DocumentItem<string>(this, nameof(MifName));
            TotalInCurrency = new DocumentItem<decimal>(this, nameof(TotalInCurrency));
            MifCode = new DocumentReferenceItem<string>(null, null, this, nameof(MifCode));
            IMDASCode = new DocumentReferenceItem<string>(null, null, this, nameof(IMDASCode));
            CurrencyCodeReference = new DocumentReferenceItem<string>(typeof(valiuta), "kodas", this, nameof(CurrencyCodeReference));
        }

        public bool AlwaysPerformValidation { get; set; }

        public bool IsNewRowMode { get; set; }

        public DocumentItem<decimal> CurrencyRate { get; }

        public DocumentItem<string> MifName { get; }

        public DocumentItem<decimal> TotalInCurrency { get; }

        public DocumentReferenceItem<string> MifCode { get; }

        public DocumentReferenceItem<string> IMDASCode { get; }

        public DocumentReferenceItem<string> CurrencyCodeReference { get; }

        public string Name => MifName.Value;
    }
}
