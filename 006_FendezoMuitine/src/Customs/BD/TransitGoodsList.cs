using System.Collections.Generic;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Goods;

namespace Fendezo.Muitine.Customs.Bd
{
    /// <summary>
    /// The rows of the transit taxes calculation: one for each goods item of the declaration.
    /// </summary>
    public class TransitGoodsList : DocumentCollection<TransitGoodItem>
    {
        public TransitGoodsList()
        {
        }

        public TransitGoodsList(IEnumerable<BDGood> goods)
        {
            foreach (var good in goods)
                Add(new TransitGoodItem(good));
        }
    }
}
