/*
 * Groups four string items, C23KL, C23KLD, C23V1 and C23V2, each created in the constructor with
 * this group as parent.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class C23Group : DocumentGroup
    {
        public C23Group() : this(null)
        {
        }

        public C23Group(IDocument parent) : base(parent)
        {
            // nameof yields exactly the property name, so each item's name equals the cmr_arc1
            // column with the same spelling.
            C23KL = new DocumentItem<string>(this, nameof(C23KL));
            C23KLD = new DocumentItem<string>(this, nameof(C23KLD));
            C23V1 = new DocumentItem<string>(this, nameof(C23V1));
            C23V2 = new DocumentItem<string>(this, nameof(C23V2));
        }

        public DocumentItem<string> C23KL { get; }

        public DocumentItem<string> C23KLD { get; }

        public DocumentItem<string> C23V1 { get; }

        public DocumentItem<string> C23V2 { get; }
    }
}
