/*
 * Holds three decimal items, V13AL, V13BL and V13CL, each owned by this group under its property
 * name; VdbisMifGroup creates one as its V13.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.BD.Goods.vdbis
{
    public class V13Group : BdGoodGroup
    {
        public V13Group()
        {
            V13AL = new DocumentItem<decimal>(this, nameof(V13AL));
            V13BL = new DocumentItem<decimal>(this, nameof(V13BL));
            V13CL = new DocumentItem<decimal>(this, nameof(V13CL));
        }

        /// <summary>
        /// Repeats the parameterless setup with a parent, so the two item lists have to stay alike.
        /// </summary>
        public V13Group(IDocument parent) : base(parent)
        {
            V13AL = new DocumentItem<decimal>(this, nameof(V13AL));
            V13BL = new DocumentItem<decimal>(this, nameof(V13BL));
            V13CL = new DocumentItem<decimal>(this, nameof(V13CL));
        }

        public DocumentItem<decimal> V13AL { get; }

        public DocumentItem<decimal> V13BL { get; }

        public DocumentItem<decimal> V13CL { get; }
    }
}
