using System.Collections.Generic;
using System.Linq;
using Fendezo.Muitine.Customs.BD.Goods;

namespace Fendezo.Muitine.Customs.BD.Taxes
{
    /// <summary>
    /// The taxes rows (box 47) of a goods item.
    /// </summary>
    public class TaxesList : BdGoodList<TaxesItem>
    {
        public TaxesList()
        {
        }

        public TaxesList(BDGood good, string name) : base(good, name)
        {
        }

        public TaxesList(IEnumerable<TaxesItem> items)
        {
            AddRange(items);
        }

        /// <summary>
        /// Writes the sum of the rows' MSuma into the good's box 47 total.
        /// </summary>
        public void CalculateTotals()
        {
            if (Good == null)
                return;
            Good.D47.D47S.Value = this.Sum(item => item.MSuma.Value);
        }
    }
}
