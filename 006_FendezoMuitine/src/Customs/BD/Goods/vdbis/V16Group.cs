/*
 * Holds one decimal item, V16_L, named after its property; VdbisMifGroup creates one as its V16.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.BD.Goods.vdbis
{
    public class V16Group : BdGoodGroup
    {
        public V16Group()
        {
            V16_L = new DocumentItem<decimal>(this, nameof(V16_L));
        }

        /// <summary>
        /// Creates the same single item as the parameterless constructor.
        /// </summary>
        public V16Group(IDocument parent) : base(parent)
        {
            V16_L = new DocumentItem<decimal>(this, nameof(V16_L));
        }

        public DocumentItem<decimal> V16_L { get; }
    }
}
