/*
 * Holds two string items, CX5X and CX5X1, owned by this group.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class CX5Group : DocumentGroup
    {
        public CX5Group() : this(null)
        {
        }

        public CX5Group(IDocument parent) : base(parent)
        {
            // Both are built after base(parent) and named by nameof, and their names match
            // cmr_arc1 columns.
            CX5X = new DocumentItem<string>(this, nameof(CX5X));
            CX5X1 = new DocumentItem<string>(this, nameof(CX5X1));
        }

        public DocumentItem<string> CX5X { get; }

        public DocumentItem<string> CX5X1 { get; }
    }
}
