/*
 * Wraps one text item, A11B, parented to this group; AtrGood creates it last, after A09 and A10.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.ATR
{
    public class A11Group : DocumentGroup
    {
        public A11Group() : this(null)
        {
        }

        public A11Group(IDocument parent) : base(parent)
        {
            A11B = new DocumentItem<string>(this, nameof(A11B));
        }

        public DocumentItem<string> A11B { get; }
    }
}
