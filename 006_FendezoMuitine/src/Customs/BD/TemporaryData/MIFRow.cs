using System;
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
            CurrencyCodeReference.ValueChanged += (sender, e) => TakeCurrencyRate();
        }

        public MIFRow(IDocument parent) : base(parent)
        {
            CurrencyRate = new DocumentItem<decimal>(this, nameof(CurrencyRate));
            MifName = new DocumentItem<string>(this, nameof(MifName));
            TotalInCurrency = new DocumentItem<decimal>(this, nameof(TotalInCurrency));
            MifCode = new DocumentReferenceItem<string>(null, null, this, nameof(MifCode));
            IMDASCode = new DocumentReferenceItem<string>(null, null, this, nameof(IMDASCode));
            CurrencyCodeReference = new DocumentReferenceItem<string>(typeof(valiuta), "kodas", this, nameof(CurrencyCodeReference));
            CurrencyCodeReference.ValueChanged += (sender, e) => TakeCurrencyRate();
        }

        /// <summary>
        /// A currency picked gives the row its rate (units for one euro) from the currency rates; a row
        /// read from the archive keeps the rate it was saved with.
        /// </summary>
        private void TakeCurrencyRate()
        {
            if (Bd?.IsPrepareDataExecuting == true)
                return;
            CurrencyRate.Value = (CurrencyCodeReference.GetRecordByKey(CurrencyCodeReference.Value) as valiuta)?.kursaseur ?? 0;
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

        /// <summary>
        /// The rate of the row's currency, as the list shows it.
        /// </summary>
        public decimal CurrencyRateDecimal => CurrencyRate.Value;

        /// <summary>
        /// The row's sum in euro: its sum in its currency at its rate; without a rate, the sum as given.
        /// </summary>
        public decimal Total => CurrencyRate.Value == 0 ? TotalInCurrency.Value : Math.Round(TotalInCurrency.Value / CurrencyRate.Value, 2);
    }
}
