/*
 * Holds one decimal item, C12T, created with this group as its parent and named through nameof, so
 * its name always equals the property name.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class C12Group : DocumentGroup
    {
        public C12Group() : this(null)
        {
        }

        public C12Group(IDocument parent) : base(parent)
        {
            C12T = new DocumentItem<decimal>(this, nameof(C12T));
        }

        public DocumentItem<decimal> C12T { get; }
    }
}
