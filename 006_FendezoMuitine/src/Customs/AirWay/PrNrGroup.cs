/*
 * Wraps one string document item, PrNr, in a group; without a parent argument the group gets a
 * null parent.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.AirWay
{
    public class PrNrGroup : DocumentGroup
    {
        public PrNrGroup() : this(null)
        {
        }

        public PrNrGroup(IDocument parent) : base(parent)
        {
            PrNr = new DocumentItem<string>(this, nameof(PrNr));
        }

        public DocumentItem<string> PrNr { get; }
    }
}
