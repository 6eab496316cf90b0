using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Customs.Bd
{
    public class arch_01summary : OrmEntityRow
    {
    }
}
