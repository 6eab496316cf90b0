using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Warehouse
{
    public class StorageDetail : OrmEntityRow
    {
    }
}
