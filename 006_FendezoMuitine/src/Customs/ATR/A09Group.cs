/*
 * Wraps a single text item, A09N, created with this group as its parent; AtrGood holds one
 * instance.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.ATR
{
    public class A09Group : DocumentGroup
    {
        public A09Group() : this(null)
        {
        }

        public A09Group(IDocument parent) : base(parent)
        {
            A09N = new DocumentItem<string>(this, nameof(A09N));
        }

        public DocumentItem<string> A09N { get; }
    }
}
