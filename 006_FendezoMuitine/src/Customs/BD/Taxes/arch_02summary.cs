using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Customs.BD.Taxes
{
    public class arch_02summary : OrmEntityRow
    {
        public string DutyTypes { get; set; }
    }
}
