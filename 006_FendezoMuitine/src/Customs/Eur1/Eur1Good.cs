/*
 * Groups the E08, E09 and E10 child groups, each built with this good as its parent; Eur1Header
 * does not create an Eur1Good itself.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.EUR1
{
    public class Eur1Good : DocumentGroup
    {
        public Eur1Good() : this(null)
        {
        }

        public Eur1Good(IDocument parent) : base(parent)
        {
            E08 = new E08Group(this);
            E09 = new E09Group(this);
            E10 = new E10Group(this);
        }

        public E08Group E08 { get; }

        public E09Group E09 { get; }

        public E10Group E10 { get; }
    }
}
