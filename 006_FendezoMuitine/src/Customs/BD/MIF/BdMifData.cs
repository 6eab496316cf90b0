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
            TakeRows();
        }

        /// <summary>
        /// The rows go back as every data's do; the distribution flag, the declaration's, with them.
        /// </summary>
        public override void CommitToBd()
        {
            base.CommitToBd();
            if (BD?.Header?.MifRows != null)
                BD.Header.MifRows.DistributeToGoods = DistributeToGoods;
        }
    }
}
