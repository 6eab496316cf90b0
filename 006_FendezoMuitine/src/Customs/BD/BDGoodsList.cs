using System;
using System.Collections.Generic;
using System.Linq;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Goods;

namespace Fendezo.Muitine.Customs.BD
{
    /// <summary>
    /// The goods of a declaration.
    /// </summary>
    public class BDGoodsList : DocumentCollection<BDGood>
    {
        public BDGoodsList()
        {
        }

        public BDGoodsList(IDocument parent, string name) : base(parent, name)
        {
        }

        /// <summary>
        /// The goods that are in the value declaration (VD), in their order.
        /// </summary>
        /// <summary>
        /// Raised when the country of one of the goods was changed.
        /// </summary>
        public event EventHandler OneOfTheGoodsCountryHasBeenChanged;

        public void OnGoodCountryChanged(BDGood good)
        {
            OneOfTheGoodsCountryHasBeenChanged?.Invoke(good, EventArgs.Empty);
        }

        public List<BDGood> VDgoods => this.Where(good => good.VDWAS.Value).ToList();
    }
}
