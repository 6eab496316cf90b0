using System.Linq;
using Fendezo.Muitine.Customs.BD.Goods;

namespace Fendezo.Muitine.Customs.Bd.MIF
{
    /// <summary>
    /// The valuation data of one goods item.
    /// </summary>
    public class GoodMifData : MIFData
    {
        public GoodMifData()
        {
            IsGoodData = true;
        }

        public GoodMifData(BDGood good) : base(good)
        {
            IsGoodData = true;
            Good = good;
            BD = good?.Bd;
            var source = BD?.Header?.MifRows;
            if (source != null && good != null)
            {
                Rows.AddRange(source.Where(row => row.D321.Value == good.D321.Value));
                DistributeToGoods = source.DistributeToGoods;
            }
        }

        /// <summary>
        /// The item's rows are kept in the declaration's list under the item's number (D321).
        /// </summary>
        public override void CommitToBd()
        {
            var target = BD?.Header?.MifRows;
            if (target == null || Good == null)
                return;
            target.RemoveAll(row => row.D321.Value == Good.D321.Value);
            target.AddRange(Rows);
        }
    }
}
