using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Customs.BD.Archive
{
    public class arch_01 : OrmEntityRow
    {
        public string d001 { get; set; }
    }
}
