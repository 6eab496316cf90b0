using Fendezo.Muitine.Customs.Bd;

namespace Fendezo.Muitine.Customs.BD.Archive
{
    /// <summary>
    /// The data of the transit taxes report: the calculated rows.
    /// </summary>
    public class TransitRecord
    {
        public TransitRecord(TransitGoodsList goods)
        {
            Goods = goods;
        }

        public TransitGoodsList Goods { get; }
    }
}
