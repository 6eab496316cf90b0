using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Customs.AirWay
{
    public class air_arc1 : OrmEntityRow
    {
    }
}
