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
        }
    }
}
