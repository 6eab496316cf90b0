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
            TakeRows();
        }
    }
}
