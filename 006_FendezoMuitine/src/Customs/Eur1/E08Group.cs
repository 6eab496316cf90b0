/*
 * Holds one string item, E08P, owned by this group; Eur1Good creates this group as its E08 child.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.EUR1
{
    public class E08Group : DocumentGroup
    {
        public E08Group() : this(null)
        {
        }

        public E08Group(IDocument parent) : base(parent)
        {
            E08P = new DocumentItem<string>(this, nameof(E08P));
        }

        public DocumentItem<string> E08P { get; }
    }
}
