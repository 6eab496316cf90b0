using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.HeaderLists;

namespace Fendezo.Muitine.Customs.BD.TemporaryData
{
    public class BDTemporaryListItem : BDHeaderListItem
    {
        public BDTemporaryListItem()
        {
            CountryName = new DocumentItem<string>(this, nameof(CountryName));
            D321 = new DocumentItem<string>(this, nameof(D321));
            EilNr = new DocumentItem<int>(this, nameof(EilNr));
            Kiekis = new DocumentItem<int>(this, nameof(Kiekis));
            MSuma = new DocumentItem<decimal>(this, nameof(MSuma));
            MZymos = new DocumentItem<string>(this, nameof(MZymos));
            PKodas = new DocumentItem<string>(this, nameof(PKodas));
            PrPav1 = new DocumentItem<string>(this, nameof(PrPav1));
            PrPav2 = new DocumentItem<string>(this, nameof(PrPav2));
            PrPav3 = new DocumentItem<string>(this, nameof(PrPav3));
            PrViet = new DocumentItem<int>(this, nameof(PrViet));
            Quantity = new DocumentItem<decimal>(this, nameof(Quantity));
            Verte = new DocumentItem<decimal>(this, nameof(Verte));
            Amokskd = new DocumentItem<string>(this, nameof(Amokskd));
            MMokskd = new DocumentItem<string>(this, nameof(MMokskd));
        }

        public BDTemporaryListItem(IDocument parent) : base(parent)
        {
            CountryName = new DocumentItem<string>(this, nameof(CountryName));
            D321 = new DocumentItem<string>(this, nameof(D321));
            EilNr = new DocumentItem<int>(this, nameof(EilNr));
            Kiekis = new DocumentItem<int>(this, nameof(Kiekis));
            MSuma = new DocumentItem<decimal>(this, nameof(MSuma));
            MZymos = new DocumentItem<string>(this, nameof(MZymos));
            PKodas = new DocumentItem<string>(this, nameof(PKodas));
            PrPav1 = new DocumentItem<string>(this, nameof(PrPav1));
            PrPav2 = new DocumentItem<string>(this, nameof(PrPav2));
            PrPav3 = new DocumentItem<string>(this, nameof(PrPav3));
            PrViet = new DocumentItem<int>(this, nameof(PrViet));
            Quantity = new DocumentItem<decimal>(this, nameof(Quantity));
            Verte = new DocumentItem<decimal>(this, nameof(Verte));
            Amokskd = new DocumentItem<string>(this, nameof(Amokskd));
            MMokskd = new DocumentItem<string>(this, nameof(MMokskd));
        }

        public bool AlwaysPerformValidation { get; set; }

        public DocumentItem<string> CountryName { get; }

        public DocumentItem<string> D321 { get; }

        public DocumentItem<int> EilNr { get; }

        public DocumentItem<int> Kiekis { get; }

        public DocumentItem<decimal> MSuma { get; }

        public DocumentItem<string> MZymos { get; }

        public DocumentItem<string> PKodas { get; }

        public DocumentItem<string> PrPav1 { get; }

        public DocumentItem<string> PrPav2 { get; }

        public DocumentItem<string> PrPav3 { get; }

        public DocumentItem<int> PrViet { get; }

        public DocumentItem<decimal> Quantity { get; }

        public DocumentItem<decimal> Verte { get; }

        public DocumentItem<string> Amokskd { get; }

        public DocumentItem<string> MMokskd { get; }
    }
}
