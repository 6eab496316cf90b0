/*
 * Wraps a single decimal item, T11, in its own document group, so its value is numeric rather than
 * text.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Tir
{
    public class T11Group : DocumentGroup
    {
        public T11Group() : this(null)
        {
        }

        public T11Group(IDocument parent) : base(parent)
        {
            T11 = new DocumentItem<decimal>(this, nameof(T11));
        }

        public DocumentItem<decimal> T11 { get; }
    }
}
