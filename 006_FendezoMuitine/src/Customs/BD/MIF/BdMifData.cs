using System.Linq;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.Bd.MIF
{
    /// <summary>
    /// The valuation data of a whole declaration.
    /// </summary>
    public class BdMifData : MIFData
    {
        public BdMifData()
        {
        }

        public BdMifData(BDDocument bd) : base(bd)
        {
            BD = bd;
            var source = bd?.Header?.MifRows;
            if (source != null)
            {
                Rows.AddRange(source.Where(row => row.D321.Value == 0));
                DistributeToGoods = source.DistributeToGoods;
            }
        }

        /// <summary>
        /// The rows (good number 0) and the distribution flag go to the declaration's header list,
        /// which keeps the goods items' rows too.
        /// </summary>
        public override void CommitToBd()
        {
            var target = BD?.Header?.MifRows;
            if (target == null)
                return;
            target.RemoveAll(row => row.D321.Value == 0);
            target.AddRange(Rows);
            target.DistributeToGoods = DistributeToGoods;
        }
    }
}
