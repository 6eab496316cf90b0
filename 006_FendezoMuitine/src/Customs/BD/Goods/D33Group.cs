/*
 * A goods sub-group with a KpnReferenceItem, three text fields, a reference item and a further
 * text field. Both constructors build the same fields.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.BD.Goods
{
    public class D33Group : BdGoodGroup
    {
        public D33Group()
        {
            D33 = new KpnReferenceItem(this, nameof(D33));
            D332 = new DocumentItem<string>(this, nameof(D332));
            D333 = new DocumentItem<string>(this, nameof(D333));
            D334 = new DocumentItem<string>(this, nameof(D334));
            // Created with no classifier type and no key field, unlike the other reference items
            // in these groups.
            D335 = new DocumentReferenceItem<string>(null, null, this, nameof(D335));
            D33s = new DocumentItem<string>(this, nameof(D33s));
        }

        public D33Group(IDocument parent) : base(parent)
        {
            D33 = new KpnReferenceItem(this, nameof(D33));
            D332 = new DocumentItem<string>(this, nameof(D332));
            D333 = new DocumentItem<string>(this, nameof(D333));
            D334 = new DocumentItem<string>(this, nameof(D334));
            D335 = new DocumentReferenceItem<string>(null, null, this, nameof(D335));
            D33s = new DocumentItem<string>(this, nameof(D33s));
        }

        public KpnReferenceItem D33 { get; }

        public DocumentItem<string> D332 { get; }

        public DocumentItem<string> D333 { get; }

        public DocumentItem<string> D334 { get; }

        public DocumentReferenceItem<string> D335 { get; }

        public DocumentItem<string> D33s { get; }
    }
}
