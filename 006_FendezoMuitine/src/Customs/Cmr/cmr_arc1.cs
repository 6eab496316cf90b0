using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class cmr_arc1 : OrmEntityRow
    {
    }
}
