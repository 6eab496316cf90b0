/*
 * Wraps one decimal document item, Vt_Nr, in a group; a group built without arguments has a null
 * parent.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.AirWay
{
    public class Vt_NrGroup : DocumentGroup
    {
        public Vt_NrGroup() : this(null)
        {
        }

        public Vt_NrGroup(IDocument parent) : base(parent)
        {
            Vt_Nr = new DocumentItem<decimal>(this, nameof(Vt_Nr));
        }

        public DocumentItem<decimal> Vt_Nr { get; }
    }
}
