/*
 * Holds one decimal item, V20_L, named after its property; VdbisMifGroup creates one as its V20.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.BD.Goods.vdbis
{
    public class V20Group : BdGoodGroup
    {
        public V20Group()
        {
            V20_L = new DocumentItem<decimal>(this, nameof(V20_L));
        }

        /// <summary>
        /// Creates the same single item as the parameterless constructor.
        /// </summary>
        public V20Group(IDocument parent) : base(parent)
        {
            V20_L = new DocumentItem<decimal>(this, nameof(V20_L));
        }

        public DocumentItem<decimal> V20_L { get; }
    }
}
