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
                Rows.AddRange(source);
                DistributeToGoods = source.DistributeToGoods;
            }
        }

        /// <summary>
        /// The rows and the distribution flag go to the declaration's header list.
        /// </summary>
        public override void CommitToBd()
        {
            var target = BD?.Header?.MifRows;
            if (target == null)
                return;
            target.Clear();
            target.AddRange(Rows);
            target.DistributeToGoods = DistributeToGoods;
        }
    }
}
