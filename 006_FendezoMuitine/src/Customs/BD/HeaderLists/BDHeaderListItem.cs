using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.BD.HeaderLists
{
    public class BDHeaderListItem : DocumentGroup
    {
        public BDHeaderListItem()
        {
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

        public BDHeaderListItem(IDocument parent) : base(parent)
        {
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

        public BDDocument Bd => Document as BDDocument;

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
    }
}
