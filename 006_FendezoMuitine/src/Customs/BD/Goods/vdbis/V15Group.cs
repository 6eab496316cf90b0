/*
 * Holds one decimal item, V15_L, named after its property; VdbisMifGroup creates one as its V15.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.BD.Goods.vdbis
{
    public class V15Group : BdGoodGroup
    {
        public V15Group()
        {
            V15_L = new DocumentItem<decimal>(this, nameof(V15_L));
        }

        /// <summary>
        /// Creates the same single item as the parameterless constructor.
        /// </summary>
        public V15Group(IDocument parent) : base(parent)
        {
            V15_L = new DocumentItem<decimal>(this, nameof(V15_L));
        }

        public DocumentItem<decimal> V15_L { get; }
    }
}
