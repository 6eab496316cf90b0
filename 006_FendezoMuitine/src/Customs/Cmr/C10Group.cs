/*
 * Document group with a single text item, C10S, owned by this group.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class C10Group : DocumentGroup
    {
        public C10Group() : this(null)
        {
        }

        public C10Group(IDocument parent) : base(parent)
        {
            C10S = new DocumentItem<string>(this, nameof(C10S));
        }

        public DocumentItem<string> C10S { get; }
    }
}
