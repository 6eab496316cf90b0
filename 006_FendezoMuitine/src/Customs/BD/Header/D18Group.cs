/*
 * Holds D18S, a reference item built with salys and kodas, the text item D18T, the flag D18Sar and
 * D18List, a BdHeaderList of IdentityCrossingBorderListItem entries. D21Group has the same shape.
 */
using Fendezo.Muitine.Basic.Classification.Salys;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.HeaderLists;

namespace Fendezo.Muitine.Customs.BD.Header
{
    public class D18Group : BdDocumentGroup
    {
        public D18Group()
        {
            D18S = new DocumentReferenceItem<string>(typeof(salys), "kodas", this, nameof(D18S));
            D18T = new DocumentItem<string>(this, nameof(D18T));
            D18Sar = new DocumentItem<bool>(this, nameof(D18Sar));
            D18List = new BdHeaderList<IdentityCrossingBorderListItem>(this, nameof(D18List));
        }

        public D18Group(IDocument parent) : base(parent)
        {
            D18S = new DocumentReferenceItem<string>(typeof(salys), "kodas", this, nameof(D18S));
            D18T = new DocumentItem<string>(this, nameof(D18T));
            D18Sar = new DocumentItem<bool>(this, nameof(D18Sar));
            // D18List is a BdHeaderList, while D29Group and D30Group use a plain
            // DocumentCollection, so code that walks these lists must take the type each box uses.
            D18List = new BdHeaderList<IdentityCrossingBorderListItem>(this, nameof(D18List));
        }

        public DocumentReferenceItem<string> D18S { get; }

        public DocumentItem<string> D18T { get; }

        public DocumentItem<bool> D18Sar { get; }

        public BdHeaderList<IdentityCrossingBorderListItem> D18List { get; }
    }
}
