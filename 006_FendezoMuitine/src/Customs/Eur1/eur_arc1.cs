using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Customs.EUR1
{
    public class eur_arc1 : OrmEntityRow
    {
    }
}
