/*
 * Wraps a single string item, T16, in its own document group, with the group as the item's parent.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Tir
{
    public class T16Group : DocumentGroup
    {
        public T16Group() : this(null)
        {
        }

        public T16Group(IDocument parent) : base(parent)
        {
            T16 = new DocumentItem<string>(this, nameof(T16));
        }

        public DocumentItem<string> T16 { get; }
    }
}
