using Fendezo.Muitine.Basic.Classification.GarantijuTipai;
using Fendezo.Muitine.Basic.Classification.MuitinesIstaigos;
using Fendezo.Muitine.Basic.Classification.PrekiuBuvimoVietos;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Header;
using System.Linq;

namespace Fendezo.Muitine.Customs.BD.HeaderLists
{
    public class BDHeaderListItem : BdDocumentGroup
    {
        public BDHeaderListItem() : this(null)
        {
        }

        public BDHeaderListItem(IDocument parent) : base(parent)
        {
            Company = new CompanyData(this, nameof(Company));
            LocationOfGoods = new DocumentReferenceItem<string>(typeof(prbuvvt), "kodas", this, nameof(LocationOfGoods));
            GKODASREF = new DocumentReferenceItem<string>(typeof(mokgaran), "kodas", this, nameof(GKODASREF));
            CustomsOffice = new DocumentReferenceItem<string>(typeof(postai), "kodas", this, nameof(CustomsOffice));
            DeklPaz = new DocumentReferenceItem<string>(null, null, this, nameof(DeklPaz));
            FaeostatPicker = new DocumentReferenceItem<string>(null, null, this, nameof(FaeostatPicker));
            FAdres = new DocumentItem<string>(this, nameof(FAdres));
            FAdresS = new DocumentItem<string>(this, nameof(FAdresS));
            EilNr = new DocumentItem<int>(this, nameof(EilNr));
            DeklTip = new DocumentItem<string>(this, nameof(DeklTip));
            FImek_Kod = new DocumentItem<string>(this, nameof(FImek_Kod));
            FKodas = new DocumentItem<string>(this, nameof(FKodas));
            FPavad = new DocumentItem<string>(this, nameof(FPavad));
            FPavadS = new DocumentItem<string>(this, nameof(FPavadS));
            Faeostat = new DocumentItem<string>(this, nameof(Faeostat));
            FprLst = new DocumentItem<string>(this, nameof(FprLst));
            GNumer = new DocumentItem<string>(this, nameof(GNumer));
            GSuma = new DocumentItem<decimal>(this, nameof(GSuma));
            TPavad = new DocumentItem<string>(this, nameof(TPavad));
        }

        /// <summary>
        /// The company of a company list row.
        /// </summary>
        public CompanyData Company { get; }

        public DocumentReferenceItem<string> LocationOfGoods { get; }

        public DocumentReferenceItem<string> GKODASREF { get; }

        public DocumentReferenceItem<string> CustomsOffice { get; }

        public DocumentReferenceItem<string> DeklPaz { get; }

        public DocumentReferenceItem<string> FaeostatPicker { get; }

        public DocumentItem<string> FAdres { get; }

        public DocumentItem<string> FAdresS { get; }

        /// <summary>
        /// The row's sequence number in its list.
        /// </summary>
        public DocumentItem<int> EilNr { get; }

        public DocumentItem<string> DeklTip { get; }

        public DocumentItem<string> FImek_Kod { get; }

        public DocumentItem<string> FKodas { get; }

        public DocumentItem<string> FPavad { get; }

        public DocumentItem<string> FPavadS { get; }

        public DocumentItem<string> Faeostat { get; }

        public DocumentItem<string> FprLst { get; }

        public DocumentItem<string> GNumer { get; }

        public DocumentItem<decimal> GSuma { get; }

        public DocumentItem<string> TPavad { get; }

        /// <summary>
        /// Fills the row's own company boxes (code, EORI, AEO status, names and addresses) from the
        /// company data the row holds; a box whose company value is empty keeps what it has.
        /// </summary>
        public void UpdateFields()
        {
            FillItem(FKodas, Company.CompanyCode);
            FillItem(FImek_Kod, Company.EoriNo);
            FillItem(FaeostatPicker, Company.AeoCode);
            FillItem(Faeostat, Company.AeoCode);
            FillItem(FPavad, Company.Title1);
            FillItem(FPavadS, Company.Title2);
            FillItem(FAdres, Company.Address1);
            FillItem(FAdresS, Company.Address2);
        }

        private static void FillItem(DocumentItemBase<string> target, DocumentItemBase<string> source)
        {
            if (!source.IsEmpty())
                target.Value = source.Value;
        }

        /// <summary>
        /// Blank but for its sequence number, which its list gives it (a row the user added and left
        /// blank, which the list drops when its form closes).
        /// </summary>
        public override bool IsEmpty
        {
            get { return GetDocumentItems().All(item => item == EilNr || IsBlank(item.ValueObject)); }
        }

        /// <summary>
        /// Validates every item of the row.
        /// </summary>
        public void ValidateRecord()
        {
            Validate();
        }
    }
}
