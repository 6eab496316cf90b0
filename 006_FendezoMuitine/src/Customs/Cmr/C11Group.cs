/*
 * Document group with one decimal item, C11BR, so its value is numeric rather than text.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class C11Group : DocumentGroup
    {
        public C11Group() : this(null)
        {
        }

        public C11Group(IDocument parent) : base(parent)
        {
            C11BR = new DocumentItem<decimal>(this, nameof(C11BR));
        }

        public DocumentItem<decimal> C11BR { get; }
    }
}
