using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Customs.BD.Header
{
    public class akcizai3 : OrmEntityRow
    {
    }
}
