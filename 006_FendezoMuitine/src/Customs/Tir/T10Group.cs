/*
 * Wraps a single string item, T10, in its own document group, with the group as the item's parent.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Tir
{
    public class T10Group : DocumentGroup
    {
        public T10Group() : this(null)
        {
        }

        public T10Group(IDocument parent) : base(parent)
        {
            T10 = new DocumentItem<string>(this, nameof(T10));
        }

        public DocumentItem<string> T10 { get; }
    }
}
