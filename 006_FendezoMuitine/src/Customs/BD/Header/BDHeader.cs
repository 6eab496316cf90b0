using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.BD.Header
{
    public class BDHeader : DocumentGroup
    {
        public BDHeader()
        {
            D04 = new DocumentItem<int>(this, nameof(D04));
            D05 = new DocumentItem<int>(this, nameof(D05));
            D06 = new DocumentItem<int>(this, nameof(D06));
            D10 = new DocumentItem<string>(this, nameof(D10));
            D11 = new DocumentItem<string>(this, nameof(D11));
            D12 = new DocumentItem<decimal>(this, nameof(D12));
            D19 = new DocumentItem<string>(this, nameof(D19));
            D23 = new DocumentItem<decimal>(this, nameof(D23));
            ExpectedTimeOfArrival = new DocumentItem<string>(this, nameof(ExpectedTimeOfArrival));
            Pastab = new DocumentItem<string>(this, nameof(Pastab));
            TrnDokNr = new DocumentItem<string>(this, nameof(TrnDokNr));
            D004 = new DocumentItem<bool>(this, nameof(D004));
            D005 = new DocumentItem<bool>(this, nameof(D005));
            IsPeriodic = new DocumentItem<bool>(this, nameof(IsPeriodic));
        }

        public BDHeader(IDocument parent) : base(parent)
        {
            D04 = new DocumentItem<int>(this, nameof(D04));
            D05 = new DocumentItem<int>(this, nameof(D05));
            D06 = new DocumentItem<int>(this, nameof(D06));
            D10 = new DocumentItem<string>(this, nameof(D10));
            D11 = new DocumentItem<string>(this, nameof(D11));
            D12 = new DocumentItem<decimal>(this, nameof(D12));
            D19 = new DocumentItem<string>(this, nameof(D19));
            D23 = new DocumentItem<decimal>(this, nameof(D23));
            ExpectedTimeOfArrival = new DocumentItem<string>(this, nameof(ExpectedTimeOfArrival));
            Pastab = new DocumentItem<string>(this, nameof(Pastab));
            TrnDokNr = new DocumentItem<string>(this, nameof(TrnDokNr));
            D004 = new DocumentItem<bool>(this, nameof(D004));
            D005 = new DocumentItem<bool>(this, nameof(D005));
            IsPeriodic = new DocumentItem<bool>(this, nameof(IsPeriodic));
        }

        public BDDocument Bd => Document as BDDocument;

        public bool IsUsedIE07 { get; set; }

        public bool lExchange { get; set; }

        public DocumentItem<int> D04 { get; }

        public DocumentItem<int> D05 { get; }

        public DocumentItem<int> D06 { get; }

        public DocumentItem<string> D10 { get; }

        public DocumentItem<string> D11 { get; }

        public DocumentItem<decimal> D12 { get; }

        public DocumentItem<string> D19 { get; }

        public DocumentItem<decimal> D23 { get; }

        public DocumentItem<string> ExpectedTimeOfArrival { get; }

        public DocumentItem<string> Pastab { get; }

        public DocumentItem<string> TrnDokNr { get; }

        public DocumentItem<bool> D004 { get; }

        public DocumentItem<bool> D005 { get; }

        public DocumentItem<bool> IsPeriodic { get; }
    }
}
