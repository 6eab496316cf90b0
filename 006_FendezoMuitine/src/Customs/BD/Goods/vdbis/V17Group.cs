/*
 * Holds three decimal items, V17AL, V17BL and V17CL, each owned by this group under its property
 * name; VdbisMifGroup creates one as its V17.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.BD.Goods.vdbis
{
    public class V17Group : BdGoodGroup
    {
        public V17Group()
        {
            V17AL = new DocumentItem<decimal>(this, nameof(V17AL));
            V17BL = new DocumentItem<decimal>(this, nameof(V17BL));
            V17CL = new DocumentItem<decimal>(this, nameof(V17CL));
        }

        /// <summary>
        /// Repeats the parameterless setup with a parent, so both constructors must list the same
        /// items.
        /// </summary>
        public V17Group(IDocument parent) : base(parent)
        {
            V17AL = new DocumentItem<decimal>(this, nameof(V17AL));
            V17BL = new DocumentItem<decimal>(this, nameof(V17BL));
            V17CL = new DocumentItem<decimal>(this, nameof(V17CL));
        }

        public DocumentItem<decimal> V17AL { get; }

        public DocumentItem<decimal> V17BL { get; }

        public DocumentItem<decimal> V17CL { get; }
    }
}
