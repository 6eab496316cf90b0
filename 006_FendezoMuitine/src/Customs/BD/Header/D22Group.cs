/*
 * Holds D22V, a reference item built with valiuta and kodas, and the decimal item D22B; both
 * constructors create the same pair with this group as owner.
 */
using Fendezo.Muitine.Basic.Classification.ValiutuKursai;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.BD.Header
{
    public class D22Group : BdDocumentGroup
    {
        public D22Group()
        {
            D22V = new DocumentReferenceItem<string>(typeof(valiuta), "kodas", this, nameof(D22V));
            D22B = new DocumentItem<decimal>(this, nameof(D22B));
        }

        public D22Group(IDocument parent) : base(parent)
        {
            D22V = new DocumentReferenceItem<string>(typeof(valiuta), "kodas", this, nameof(D22V));
            // D22B is decimal, so amounts keep exact base-ten fractions rather than binary
            // floating-point rounding.
            D22B = new DocumentItem<decimal>(this, nameof(D22B));
        }

        public DocumentReferenceItem<string> D22V { get; }

        public DocumentItem<decimal> D22B { get; }
    }
}
