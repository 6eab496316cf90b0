using Fendezo.Muitine.Customs.BD.Goods;

namespace Fendezo.Muitine.Customs.BD.TemporaryData
{
    /// <summary>
    /// A page of the declaration's additional sheets (BIS) and the goods on it.
    /// </summary>
    public class BisDocument
    {
        public int PageNo { get; set; }

        public BDGood FirstGood { get; set; }

        public BDGood SecondGood { get; set; }

        public BDGood ThirdGood { get; set; }

        public BDGood FourthGood { get; set; }

        public BDGood FifthGood { get; set; }

        public BDGood SixthGood { get; set; }
    }
}
