/*
 * Holds one string document item, PraPras, owned by this group; the parameterless constructor
 * chains to the parent constructor with null.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.AirWay
{
    public class PraPrasGroup : DocumentGroup
    {
        public PraPrasGroup() : this(null)
        {
        }

        public PraPrasGroup(IDocument parent) : base(parent)
        {
            PraPras = new DocumentItem<string>(this, nameof(PraPras));
        }

        public DocumentItem<string> PraPras { get; }
    }
}
