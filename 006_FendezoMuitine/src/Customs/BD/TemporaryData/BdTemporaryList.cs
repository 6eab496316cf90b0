using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Goods;

namespace Fendezo.Muitine.Customs.BD.TemporaryData
{
    /// <summary>
    /// A list of rows of one kind that belongs to a good of the declaration.
    /// </summary>
    public class BdTemporaryList<T> : DocumentCollection<T> where T : OrmEntityRowCore, new()
    {
        public BdTemporaryList()
        {
        }

        public BdTemporaryList(BDGood good, string listType, string eilNr, int goodNo) : base(good, listType)
        {
            Good = good;
            ListType = listType;
            EilNr = eilNr;
            GoodNo = goodNo;
        }

        public BDGood Good { get; }

        public BDDocument Bd => Good?.Bd;

        /// <summary>
        /// The kind of the rows (for example "VNT").
        /// </summary>
        public string ListType { get; }

        public string EilNr { get; }

        public int GoodNo { get; }
    }
}
