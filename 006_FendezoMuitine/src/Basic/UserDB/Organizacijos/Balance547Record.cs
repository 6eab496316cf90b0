using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Basic.UserDB.Organizacijos
{
    /// <summary>
    /// A 547 document (customs data) a manifest row's goods come under.
    /// </summary>
    public class Balance547Record : OrmEntityRow
    {
        public string Mrn { get; set; }

        public int GoodsItemNumber { get; set; }

        public decimal GrossMass { get; set; }

        public decimal NetMass { get; set; }

        public int NumberOfPackages { get; set; }
    }
}
