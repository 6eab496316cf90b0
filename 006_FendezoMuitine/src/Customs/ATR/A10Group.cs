/*
 * Wraps one text item, A10P, parented to this group; each AtrGood builds one instance.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.ATR
{
    public class A10Group : DocumentGroup
    {
        public A10Group() : this(null)
        {
        }

        public A10Group(IDocument parent) : base(parent)
        {
            A10P = new DocumentItem<string>(this, nameof(A10P));
        }

        public DocumentItem<string> A10P { get; }
    }
}
