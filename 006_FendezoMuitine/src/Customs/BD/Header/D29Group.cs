/*
 * Holds D29K, a reference item built with postaio and kodas, the flag D29Sar and D29List, a
 * DocumentCollection of BDHeaderListItem entries; both constructors create the same three items.
 */
using Fendezo.Muitine.Basic.Classification.MuitinesIstaigos;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.HeaderLists;

namespace Fendezo.Muitine.Customs.BD.Header
{
    public class D29Group : BdDocumentGroup
    {
        public D29Group()
        {
            D29K = new DocumentReferenceItem<string>(typeof(postaio), "kodas", this, nameof(D29K));
            D29Sar = new DocumentItem<bool>(this, nameof(D29Sar));
            D29List = new DocumentCollection<BDHeaderListItem>(this, nameof(D29List));
        }

        public D29Group(IDocument parent) : base(parent)
        {
            D29K = new DocumentReferenceItem<string>(typeof(postaio), "kodas", this, nameof(D29K));
            D29Sar = new DocumentItem<bool>(this, nameof(D29Sar));
            // Unlike D18List and D21List, this list is a DocumentCollection rather than a
            // BdHeaderList.
            D29List = new DocumentCollection<BDHeaderListItem>(this, nameof(D29List));
        }

        public DocumentReferenceItem<string> D29K { get; }

        public DocumentItem<bool> D29Sar { get; }

        public DocumentCollection<BDHeaderListItem> D29List { get; }
    }
}
