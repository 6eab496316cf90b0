/*
 * Holds one decimal item, V22_L, named after its property; VdbisMifGroup creates one as its V22.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.BD.Goods.vdbis
{
    public class V22Group : BdGoodGroup
    {
        public V22Group()
        {
            V22_L = new DocumentItem<decimal>(this, nameof(V22_L));
        }

        /// <summary>
        /// Creates the same single item as the parameterless constructor.
        /// </summary>
        public V22Group(IDocument parent) : base(parent)
        {
            V22_L = new DocumentItem<decimal>(this, nameof(V22_L));
        }

        public DocumentItem<decimal> V22_L { get; }
    }
}
