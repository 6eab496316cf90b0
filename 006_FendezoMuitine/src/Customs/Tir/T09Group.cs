/*
 * Wraps a single string item, T09, in its own document group, with the group as the item's parent.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Tir
{
    public class T09Group : DocumentGroup
    {
        public T09Group() : this(null)
        {
        }

        public T09Group(IDocument parent) : base(parent)
        {
            T09 = new DocumentItem<string>(this, nameof(T09));
        }

        public DocumentItem<string> T09 { get; }
    }
}
