/*
 * Holds two string items, C24_S1 and C24_S2, owned by this group.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class C24Group : DocumentGroup
    {
        public C24Group() : this(null)
        {
        }

        public C24Group(IDocument parent) : base(parent)
        {
            // They are created after the base constructor has run, so base code never sees them
            // set.
            C24_S1 = new DocumentItem<string>(this, nameof(C24_S1));
            C24_S2 = new DocumentItem<string>(this, nameof(C24_S2));
        }

        public DocumentItem<string> C24_S1 { get; }

        public DocumentItem<string> C24_S2 { get; }
    }
}
