/*
 * Document group holding the single text item C06K, created even when no parent is given.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class C06Group : DocumentGroup
    {
        public C06Group() : this(null)
        {
        }

        public C06Group(IDocument parent) : base(parent)
        {
            C06K = new DocumentItem<string>(this, nameof(C06K));
        }

        public DocumentItem<string> C06K { get; }
    }
}
