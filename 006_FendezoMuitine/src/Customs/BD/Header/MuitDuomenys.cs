using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Customs.BD.Header
{
    /// <summary>
    /// Customs data of a message: a declaration (MRN) and its goods item.
    /// </summary>
    public class MuitDuomenys : OrmEntityRow
    {
        public string Mrn { get; set; }

        public int GoodsItemNumber { get; set; }
    }
}
