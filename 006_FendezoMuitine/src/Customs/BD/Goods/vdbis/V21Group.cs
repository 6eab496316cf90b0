/*
 * Holds one decimal item, V21_L, named after its property; VdbisMifGroup creates one as its V21.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.BD.Goods.vdbis
{
    public class V21Group : BdGoodGroup
    {
        public V21Group()
        {
            V21_L = new DocumentItem<decimal>(this, nameof(V21_L));
        }

        /// <summary>
        /// Creates the same single item as the parameterless constructor.
        /// </summary>
        public V21Group(IDocument parent) : base(parent)
        {
            V21_L = new DocumentItem<decimal>(this, nameof(V21_L));
        }

        public DocumentItem<decimal> V21_L { get; }
    }
}
