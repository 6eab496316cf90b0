/*
 * Holds five items: the IsAgreedLocation flag; D30, a reference item built with prbuvvt and kodas;
 * the text item D30S; the flag D30Sar; and D30List, a DocumentCollection of
 * AuthorizedLocationOfGoods. Both constructors create the same five, with this group as owner.
 */
using Fendezo.Muitine.Basic.Classification.PrekiuBuvimoVietos;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.BD.Header
{
    public class D30Group : BdDocumentGroup
    {
        public D30Group()
        {
            IsAgreedLocation = new DocumentItem<bool>(this, nameof(IsAgreedLocation));
            D30 = new DocumentReferenceItem<string>(typeof(prbuvvt), "kodas", this, nameof(D30));
            D30S = new DocumentItem<string>(this, nameof(D30S));
            D30Sar = new DocumentItem<bool>(this, nameof(D30Sar));
            D30List = new DocumentCollection<AuthorizedLocationOfGoods>(this, nameof(D30List));
        }

        public D30Group(IDocument parent) : base(parent)
        {
            IsAgreedLocation = new DocumentItem<bool>(this, nameof(IsAgreedLocation));
            D30 = new DocumentReferenceItem<string>(typeof(prbuvvt), "kodas", this, nameof(D30));
            D30S = new DocumentItem<string>(this, nameof(D30S));
            D30Sar = new DocumentItem<bool>(this, nameof(D30Sar));
            // Items are created in the same order in both constructors, IsAgreedLocation first
            // though it is declared last; keep both constructors in step when adding an item.
            D30List = new DocumentCollection<AuthorizedLocationOfGoods>(this, nameof(D30List));
        }

        public DocumentReferenceItem<string> D30 { get; }

        public DocumentItem<string> D30S { get; }

        public DocumentItem<bool> D30Sar { get; }

        public DocumentCollection<AuthorizedLocationOfGoods> D30List { get; }

        public DocumentItem<bool> IsAgreedLocation { get; }
    }
}
