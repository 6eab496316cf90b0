/*
 * Holds four string items, C9AKL, C9ARA, C9ASK and C9ASUT, each created with this group as parent.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class C9Group : DocumentGroup
    {
        public C9Group() : this(null)
        {
        }

        public C9Group(IDocument parent) : base(parent)
        {
            // The property names reach the items through nameof and equal the cmr_arc1 columns of
            // the same name; both sides are typed string.
            C9AKL = new DocumentItem<string>(this, nameof(C9AKL));
            C9ARA = new DocumentItem<string>(this, nameof(C9ARA));
            C9ASK = new DocumentItem<string>(this, nameof(C9ASK));
            C9ASUT = new DocumentItem<string>(this, nameof(C9ASUT));
        }

        public DocumentItem<string> C9AKL { get; }

        public DocumentItem<string> C9ARA { get; }

        public DocumentItem<string> C9ASK { get; }

        public DocumentItem<string> C9ASUT { get; }
    }
}
