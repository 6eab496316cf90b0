using System.Collections.Generic;
using System.Linq;
using Fendezo.Muitine.Customs.Bd;
using Fendezo.Muitine.Customs.BD.Taxes;

namespace Fendezo.Muitine.Customs.BD.Archive
{
    /// <summary>
    /// The data of the transit taxes report: the calculated rows, and the taxes totals of each item
    /// that the calculation kept for the declaration.
    /// </summary>
    public class TransitRecord
    {
        public TransitRecord(TransitGoodsList goods)
        {
            Goods = goods;
        }

        public TransitGoodsList Goods { get; }

        public List<arch_02summary> Summaries => Goods?.FirstOrDefault()?.Bd?.GoodsSummaries;
    }
}
