/*
 * Holds four decimal items, V14AL, V14BL, V14CL and V14DL, each owned by this group under its
 * property name; VdbisMifGroup creates one as its V14.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.BD.Goods.vdbis
{
    public class V14Group : BdGoodGroup
    {
        public V14Group()
        {
            V14AL = new DocumentItem<decimal>(this, nameof(V14AL));
            V14BL = new DocumentItem<decimal>(this, nameof(V14BL));
            V14CL = new DocumentItem<decimal>(this, nameof(V14CL));
            V14DL = new DocumentItem<decimal>(this, nameof(V14DL));
        }

        /// <summary>
        /// Repeats the parameterless setup with a parent, without chaining, so both constructors
        /// must create the same four items.
        /// </summary>
        public V14Group(IDocument parent) : base(parent)
        {
            V14AL = new DocumentItem<decimal>(this, nameof(V14AL));
            V14BL = new DocumentItem<decimal>(this, nameof(V14BL));
            V14CL = new DocumentItem<decimal>(this, nameof(V14CL));
            V14DL = new DocumentItem<decimal>(this, nameof(V14DL));
        }

        public DocumentItem<decimal> V14AL { get; }

        public DocumentItem<decimal> V14BL { get; }

        public DocumentItem<decimal> V14CL { get; }

        public DocumentItem<decimal> V14DL { get; }
    }
}
