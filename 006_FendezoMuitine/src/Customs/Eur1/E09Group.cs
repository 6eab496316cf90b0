/*
 * Holds one string item, E09B, owned by this group; Eur1Good creates this group as its E09 child.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.EUR1
{
    public class E09Group : DocumentGroup
    {
        public E09Group() : this(null)
        {
        }

        public E09Group(IDocument parent) : base(parent)
        {
            E09B = new DocumentItem<string>(this, nameof(E09B));
        }

        public DocumentItem<string> E09B { get; }
    }
}
