/*
 * Holds one string item, E10S, owned by this group; Eur1Good creates this group as its E10 child.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.EUR1
{
    public class E10Group : DocumentGroup
    {
        public E10Group() : this(null)
        {
        }

        public E10Group(IDocument parent) : base(parent)
        {
            E10S = new DocumentItem<string>(this, nameof(E10S));
        }

        public DocumentItem<string> E10S { get; }
    }
}
