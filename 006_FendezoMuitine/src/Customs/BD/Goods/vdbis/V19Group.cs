/*
 * Holds one decimal item, V19_L, named after its property; VdbisMifGroup creates one as its V19.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.BD.Goods.vdbis
{
    public class V19Group : BdGoodGroup
    {
        public V19Group()
        {
            V19_L = new DocumentItem<decimal>(this, nameof(V19_L));
        }

        /// <summary>
        /// Creates the same single item as the parameterless constructor.
        /// </summary>
        public V19Group(IDocument parent) : base(parent)
        {
            V19_L = new DocumentItem<decimal>(this, nameof(V19_L));
        }

        public DocumentItem<decimal> V19_L { get; }
    }
}
