/*
 * Holds six string items in three pairs, C22MIN1 and C22MIN2, C22VAL1 and C22VAL2, C22_S1 and
 * C22_S2, all created with this group as parent.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class C22Group : DocumentGroup
    {
        public C22Group() : this(null)
        {
        }

        public C22Group(IDocument parent) : base(parent)
        {
            // Every item here is typed string, as are its cmr_arc1 columns, so this group does no
            // number parsing or range checking.
            C22MIN1 = new DocumentItem<string>(this, nameof(C22MIN1));
            C22MIN2 = new DocumentItem<string>(this, nameof(C22MIN2));
            C22VAL1 = new DocumentItem<string>(this, nameof(C22VAL1));
            C22VAL2 = new DocumentItem<string>(this, nameof(C22VAL2));
            C22_S1 = new DocumentItem<string>(this, nameof(C22_S1));
            C22_S2 = new DocumentItem<string>(this, nameof(C22_S2));
        }

        public DocumentItem<string> C22MIN1 { get; }

        public DocumentItem<string> C22MIN2 { get; }

        public DocumentItem<string> C22VAL1 { get; }

        public DocumentItem<string> C22VAL2 { get; }

        public DocumentItem<string> C22_S1 { get; }

        public DocumentItem<string> C22_S2 { get; }
    }
}
