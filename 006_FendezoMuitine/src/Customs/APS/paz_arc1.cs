using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Customs.APS
{
    public class paz_arc1 : OrmEntityRow
    {
    }
}
