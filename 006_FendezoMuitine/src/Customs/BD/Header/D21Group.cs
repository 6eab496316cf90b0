/*
 * Holds D21S, a reference item built with salys and kodas, the text item D21T, the flag D21Sar and
 * D21List, a BdHeaderList of IdentityCrossingBorderListItem entries, in the same shape as
 * D18Group.
 */
using Fendezo.Muitine.Basic.Classification.Salys;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.HeaderLists;

namespace Fendezo.Muitine.Customs.BD.Header
{
    public class D21Group : BdDocumentGroup
    {
        public D21Group()
        {
            D21S = new DocumentReferenceItem<string>(typeof(salys), "kodas", this, nameof(D21S));
            D21T = new DocumentItem<string>(this, nameof(D21T));
            D21Sar = new DocumentItem<bool>(this, nameof(D21Sar));
            D21List = new BdHeaderList<IdentityCrossingBorderListItem>(this, nameof(D21List));
        }

        public D21Group(IDocument parent) : base(parent)
        {
            D21S = new DocumentReferenceItem<string>(typeof(salys), "kodas", this, nameof(D21S));
            D21T = new DocumentItem<string>(this, nameof(D21T));
            D21Sar = new DocumentItem<bool>(this, nameof(D21Sar));
            // Both constructors create the same four items; an item added to one must be added to
            // the other, since they do not chain.
            D21List = new BdHeaderList<IdentityCrossingBorderListItem>(this, nameof(D21List));
        }

        public DocumentReferenceItem<string> D21S { get; }

        public DocumentItem<string> D21T { get; }

        public DocumentItem<bool> D21Sar { get; }

        public BdHeaderList<IdentityCrossingBorderListItem> D21List { get; }
    }
}
